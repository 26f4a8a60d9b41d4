/*
 * Exposes the Java class io/card/payment/i18n/locales/LocalizedStringsList to .NET, chiefly its
 * static ALL_LOCALES list, which is read from Java on each access and not held on the .NET side.
 * It also offers a no-argument constructor and the same peer plumbing as the locale classes.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace IO.Card.Payment.I18n.Locales
{
	// Metadata.xml XPath class reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsList']"
	[global::Android.Runtime.Register ("io/card/payment/i18n/locales/LocalizedStringsList", DoNotGenerateAcw=true)]
	public class LocalizedStringsList : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsList']/field[@name='ALL_LOCALES']"
		[global::Android.Runtime.Register ("ALL_LOCALES")]
		public static global::System.Collections.IList AllLocales {
			// Reads the static ALL_LOCALES field through JNI on every access and wraps the
			// returned local reference in a JavaList, which takes over that reference.
			get {
				const string __id = "ALL_LOCALES.Ljava/util/List;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return Android.Runtime.JavaList.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Binds the Java class name to this type for the static field read and the constructor
		/// calls.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/card/payment/i18n/locales/LocalizedStringsList", typeof (LocalizedStringsList));
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected LocalizedStringsList (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsList']/constructor[@name='LocalizedStringsList' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe LocalizedStringsList () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached. Otherwise it makes the Java
			// object, adopts its reference and runs its constructor, in that order.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
