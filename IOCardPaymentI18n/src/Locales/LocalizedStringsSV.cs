using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace IO.Card.Payment.I18n.Locales
{
	/// <summary>
	/// The card scanner's texts in Swedish. This locale is implemented here, in managed code: its Java
	/// class is generated from it, so Java's calls to getName and getAdaptedDisplay reach Name and
	/// GetAdaptedDisplay through the connectors below.
	/// </summary>
	[global::Android.Runtime.Register ("io/card/payment/i18n/locales/LocalizedStringsSV")]
	public partial class LocalizedStringsSV : global::Java.Lang.Object, global::IO.Card.Payment.I18n.ISupportedLocale {
		/// <summary>
		/// The text of each StringKey, by the key's Java constant name. This locale has no
		/// country-specific wording, so every country gets these texts.
		/// </summary>
		static readonly Dictionary<string, string> display = new () {
			["CANCEL"] = "Avbryt",
			["CARDTYPE_AMERICANEXPRESS"] = "American Express",
			["CARDTYPE_DISCOVER"] = "Discover",
			["CARDTYPE_JCB"] = "JCB",
			["CARDTYPE_MAESTRO"] = "Maestro",
			["CARDTYPE_MASTERCARD"] = "MasterCard",
			["CARDTYPE_VISA"] = "Visa",
			["DONE"] = "Klar",
			["ENTRY_CARDHOLDER_NAME"] = "Kortinnehavarens namn",
			["ENTRY_CARD_NUMBER"] = "Kortnummer",
			["ENTRY_CVV"] = "CVV",
			["ENTRY_EXPIRES"] = "Giltig till",
			["ENTRY_POSTAL_CODE"] = "Postnummer",
			["ERROR_CAMERA_CONNECT_FAIL"] = "Enhetens kamera är inte tillgänglig.",
			["ERROR_CAMERA_UNEXPECTED_FAIL"] = "Ett oväntat fel uppstod när enheten öppnade kameran.",
			["ERROR_NO_DEVICE_SUPPORT"] = "Den här enheten kan inte använda kameran för att läsa kortnummer.",
			["EXPIRES_PLACEHOLDER"] = "MM/ÅÅ",
			["KEYBOARD"] = "Tangentbord…",
			["MANUAL_ENTRY_TITLE"] = "Kortuppgifter",
			["SCAN_GUIDE"] = "Håll kortet här.\nDet skannas automatiskt.",
		};

		/// <summary>
		/// The Java name and signature must match getName in ISupportedLocale exactly. The third
		/// string names the static method below that gives Java its native callback.
		/// </summary>
		[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
		public virtual string Name {
			// This value reaches Java unchanged through n_GetName, so it is this locale's name on
			// the Java side.
			get { return "sv"; }
		}

		[global::Android.Runtime.Register ("getAdaptedDisplay", "(Lio/card/payment/i18n/StringKey;Ljava/lang/String;)Ljava/lang/String;", "GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler")]
		public virtual string GetAdaptedDisplay (global::IO.Card.Payment.I18n.StringKey key, string? country)
		{
			// country is not used. Keys are matched by Java constant name, so every StringKey
			// constant needs an entry in display; one without an entry throws
			// KeyNotFoundException.
			return display [key.Name ()];
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("io/card/payment/i18n/locales/LocalizedStringsSV", typeof (LocalizedStringsSV));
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

		/// <summary>
		/// Wraps an existing Java object, so no Java constructor runs.
		/// </summary>
		protected LocalizedStringsSV (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe LocalizedStringsSV () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, as when Java built this
			// peer, so a second one is not created.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() rather than this class, so a managed subclass gets an instance of its own
			// Java class.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor after SetHandle, so managed calls made during it find this
			// peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate? cb_getName;
#pragma warning disable 0169
		/// <summary>
		/// The delegate is created once and stored in cb_getName, which keeps it alive while native
		/// code may call it.
		/// </summary>
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer: the references stay the caller's and are not released here.
			global::IO.Card.Payment.I18n.Locales.LocalizedStringsSV __this = global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.Locales.LocalizedStringsSV> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return Android.Runtime.JNIEnv.NewString (__this.Name);
		}

		static Delegate? cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_;
		static Delegate GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler ()
		{
			if (cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ == null)
				cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_);
			return cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_;
		}

		static IntPtr n_GetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_country)
		{
			global::IO.Card.Payment.I18n.Locales.LocalizedStringsSV __this = global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.Locales.LocalizedStringsSV> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::IO.Card.Payment.I18n.StringKey key = global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey> (native_key, JniHandleOwnership.DoNotTransfer)!;
			string? country = Android.Runtime.JNIEnv.GetString (native_country, JniHandleOwnership.DoNotTransfer);
			return Android.Runtime.JNIEnv.NewString (__this.GetAdaptedDisplay (key, country));
		}
#pragma warning restore 0169
	}
}
