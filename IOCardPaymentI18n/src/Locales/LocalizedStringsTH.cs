using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace IO.Card.Payment.I18n.Locales
{
	/// <summary>
	/// The card scanner's texts in Thai. This locale is implemented here, in managed code: its Java
	/// class is generated from it, so Java's calls to getName and getAdaptedDisplay reach Name and
	/// GetAdaptedDisplay through the connectors below.
	/// </summary>
	[global::Android.Runtime.Register ("io/card/payment/i18n/locales/LocalizedStringsTH")]
	public partial class LocalizedStringsTH : global::Java.Lang.Object, global::IO.Card.Payment.I18n.ISupportedLocale {
		/// <summary>
		/// The text of each StringKey, by the key's Java constant name. This locale has no
		/// country-specific wording, so every country gets these texts.
		/// </summary>
		static readonly Dictionary<string, string> display = new () {
			["CANCEL"] = "ยกเลิก",
			["CARDTYPE_AMERICANEXPRESS"] = "American Express",
			["CARDTYPE_DISCOVER"] = "Discover",
			["CARDTYPE_JCB"] = "JCB",
			["CARDTYPE_MAESTRO"] = "Maestro",
			["CARDTYPE_MASTERCARD"] = "MasterCard",
			["CARDTYPE_VISA"] = "Visa",
			["DONE"] = "เสร็จสิ้น",
			["ENTRY_CARDHOLDER_NAME"] = "ชื่อผู้ถือบัตร",
			["ENTRY_CARD_NUMBER"] = "หมายเลขบัตร",
			["ENTRY_CVV"] = "CVV",
			["ENTRY_EXPIRES"] = "วันหมดอายุ",
			["ENTRY_POSTAL_CODE"] = "รหัสไปรษณีย์",
			["ERROR_CAMERA_CONNECT_FAIL"] = "กล้องของอุปกรณ์ไม่พร้อมใช้งาน",
			["ERROR_CAMERA_UNEXPECTED_FAIL"] = "อุปกรณ์พบข้อผิดพลาดที่ไม่คาดคิดขณะเปิดกล้อง",
			["ERROR_NO_DEVICE_SUPPORT"] = "อุปกรณ์นี้ไม่สามารถใช้กล้องเพื่ออ่านหมายเลขบัตรได้",
			["EXPIRES_PLACEHOLDER"] = "ดด/ปป",
			["KEYBOARD"] = "แป้นพิมพ์…",
			["MANUAL_ENTRY_TITLE"] = "รายละเอียดบัตร",
			["SCAN_GUIDE"] = "ถือบัตรไว้ตรงนี้\nระบบจะสแกนให้โดยอัตโนมัติ",
		};

		/// <summary>
		/// The Java name and signature must match getName in ISupportedLocale exactly. The third
		/// string names the static method below that supplies the native callback.
		/// </summary>
		[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
		public virtual string Name {
			// Passed to Java unchanged by n_GetName, so it is the name Java sees for this locale.
			get { return "th"; }
		}

		[global::Android.Runtime.Register ("getAdaptedDisplay", "(Lio/card/payment/i18n/StringKey;Ljava/lang/String;)Ljava/lang/String;", "GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler")]
		public virtual string GetAdaptedDisplay (global::IO.Card.Payment.I18n.StringKey key, string? country)
		{
			// country is ignored. Lookup is by Java constant name, so every StringKey constant
			// needs an entry in display; a key with none throws KeyNotFoundException.
			return display [key.Name ()];
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("io/card/payment/i18n/locales/LocalizedStringsTH", typeof (LocalizedStringsTH));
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
		protected LocalizedStringsTH (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe LocalizedStringsTH () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object exists, for example one Java made
			// for this peer, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() rather than this class, so a managed subclass gets an instance of its own
			// Java class.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// The Java constructor runs after SetHandle, so managed calls made during it find this
			// peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate? cb_getName;
#pragma warning disable 0169
		/// <summary>
		/// Built once and held in cb_getName, which keeps the delegate alive while native code may
		/// still call it.
		/// </summary>
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer: these references remain the caller's, so they are not released here.
			global::IO.Card.Payment.I18n.Locales.LocalizedStringsTH __this = global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.Locales.LocalizedStringsTH> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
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
			global::IO.Card.Payment.I18n.Locales.LocalizedStringsTH __this = global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.Locales.LocalizedStringsTH> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::IO.Card.Payment.I18n.StringKey key = global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey> (native_key, JniHandleOwnership.DoNotTransfer)!;
			string? country = Android.Runtime.JNIEnv.GetString (native_country, JniHandleOwnership.DoNotTransfer);
			return Android.Runtime.JNIEnv.NewString (__this.GetAdaptedDisplay (key, country));
		}
#pragma warning restore 0169
	}
}
