/*
 * Gives .NET access to the Java class io/card/payment/i18n/locales/LocalizedStringsKO, which
 * implements ISupportedLocale with a name and display text chosen by string key and country.
 * Outgoing calls use the _members table to invoke the Java methods. Incoming calls from Java enter
 * through the static n_ callbacks, which wrap the raw handles and call the virtual members so
 * overrides can answer. Strings travel as JNI local references that are freed or handed on along
 * each path.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace IO.Card.Payment.I18n.Locales
{
	// Metadata.xml XPath class reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsKO']"
	[global::Android.Runtime.Register ("io/card/payment/i18n/locales/LocalizedStringsKO", DoNotGenerateAcw=true)]
	public class LocalizedStringsKO : global::Java.Lang.Object, global::IO.Card.Payment.I18n.ISupportedLocale {
		// Metadata.xml XPath method reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsKO']/method[@name='getName' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
		public virtual unsafe string Name {
			// Calls Java getName. GetString takes the returned local reference with
			// TransferLocalRef and frees it after reading.
			get {
				const string __id = "getName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute of GetAdaptedDisplay. It makes the
		/// JNINativeWrapper delegate for the callback below on first use, caches it in the field
		/// above and reuses it afterwards.
		/// </summary>
		static Delegate GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler ()
		{
			if (cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ == null)
				cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_);
			return cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_;
		}

		/// <summary>
		/// Called from Java. The handles stay owned by Java, hence DoNotTransfer. The managed
		/// virtual GetAdaptedDisplay computes the answer, which goes back as a new Java string.
		/// </summary>
		static IntPtr n_GetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_country)
		{
			global::IO.Card.Payment.I18n.Locales.LocalizedStringsKO __this = global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.Locales.LocalizedStringsKO> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::IO.Card.Payment.I18n.StringKey? key = global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey> (native_key, JniHandleOwnership.DoNotTransfer)!;
			string? country = Android.Runtime.JNIEnv.GetString (native_country, JniHandleOwnership.DoNotTransfer);
			string __ret = __this.GetAdaptedDisplay (key, country);
			return Android.Runtime.JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsKO']/method[@name='getAdaptedDisplay' and count(parameter)=2 and parameter[1][@type='io.card.payment.i18n.StringKey'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getAdaptedDisplay", "(Lio/card/payment/i18n/StringKey;Ljava/lang/String;)Ljava/lang/String;", "GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler")]
		public virtual unsafe string GetAdaptedDisplay (global::IO.Card.Payment.I18n.StringKey? key, string? country)
		{
			// Builds two stack arguments, the key handle or zero when key is null and a new Java
			// string for country, and invokes Java getAdaptedDisplay.
			const string __id = "getAdaptedDisplay.(Lio/card/payment/i18n/StringKey;Ljava/lang/String;)Ljava/lang/String;";
			IntPtr native_country = Android.Runtime.JNIEnv.NewString (country);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (key == null ? IntPtr.Zero : ((global::Java.Lang.Object) key).Handle);
				__args [1] = new JniArgumentValue (native_country);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Always executed. It releases the country reference made above and keeps key
				// alive until the Java call has returned, so its handle stays valid throughout.
				Android.Runtime.JNIEnv.DeleteLocalRef (native_country);
				GC.KeepAlive (key);
			}
		}

		string global::IO.Card.Payment.I18n.ISupportedLocale.GetAdaptedDisplay (global::Java.Lang.Object p0, string p1)
		{
			// Narrows the Java.Lang.Object passed by ISupportedLocale to StringKey with JavaCast,
			// then forwards to the typed overload.
			return GetAdaptedDisplay (global::Java.Interop.JavaObjectExtensions.JavaCast<global::IO.Card.Payment.I18n.StringKey> (p0), p1);
		}

		/// <summary>
		/// Binds the Java class name to this type, and every JNI lookup in the class goes through
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/card/payment/i18n/locales/LocalizedStringsKO", typeof (LocalizedStringsKO));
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

		protected LocalizedStringsKO (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsKO']/constructor[@name='LocalizedStringsKO' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe LocalizedStringsKO () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already present means a Java object exists for this peer, so construction
			// stops here.
			if (Handle != IntPtr.Zero)
				return;

			// Creates the Java object for the runtime type, adopts its reference, and then runs
			// the Java constructor on this with that handle already set.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate? cb_getName;
#pragma warning disable 0169
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
			return cb_getName;
		}

		/// <summary>
		/// Java entry for getName, used through cb_getName. It returns Name as a new Java string.
		/// </summary>
		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Card.Payment.I18n.Locales.LocalizedStringsKO __this = global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.Locales.LocalizedStringsKO> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string __ret = __this.Name;
			return Android.Runtime.JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169
	}
}
