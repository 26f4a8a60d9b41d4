/*
 * Exposes the Java enum io.card.payment.i18n.StringKey to C# as a sealed Java.Lang.Enum peer, so
 * managed code can pass its constants to Java APIs that take this enum. Every static property, and
 * ValueOf and Values, goes through the one shared _members table, which resolves the Java class by
 * its JNI name and caches member lookups. Each property reads one Java static field and wraps the
 * returned reference in a managed StringKey through Java.Lang.Object.GetObject. No managed state
 * is kept beyond _members, so every access asks the Java side again.
 */
using System;
using Android.Runtime;

namespace IO.Card.Payment.I18n
{
    // Metadata.xml XPath class reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']"
    [global::Android.Runtime.Register("io/card/payment/i18n/StringKey", DoNotGenerateAcw = true)]
    public sealed class StringKey : global::Java.Lang.Enum
    {

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='CANCEL']"
        [Register("CANCEL")]
        public static global::IO.Card.Payment.I18n.StringKey Cancel
        {
            // Nothing is cached in C#: each get does a fresh JNI static-field read, but Java enum
            // constants are singletons, so repeated reads refer to the same Java object.
            get
            {
                // The lookup key is the Java field name, a dot, then the field's JNI type
                // signature; here it reads field CANCEL, whose type is
                // Lio/card/payment/i18n/StringKey;, from the class resolved by _members.
                var __v = _members.StaticFields.GetObjectValue("CANCEL.Lio/card/payment/i18n/StringKey;");
                // TransferLocalRef hands the local JNI reference from the field read to GetObject,
                // which releases it once it has a usable peer. That peer is either the existing
                // managed wrapper for this Java instance or a new one built through the internal
                // (IntPtr, JniHandleOwnership) constructor.
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='CARDTYPE_AMERICANEXPRESS']"
        [Register("CARDTYPE_AMERICANEXPRESS")]
        public static global::IO.Card.Payment.I18n.StringKey CardtypeAmericanexpress
        {
            // Uses the same read-and-wrap steps as Cancel, changing only the field name in the
            // lookup key, which must match the Java constant exactly.
            get
            {
                // The C# name CardtypeAmericanexpress only matters to managed callers; the string
                // here must keep the Java spelling CARDTYPE_AMERICANEXPRESS or the field lookup
                // fails at run time.
                var __v = _members.StaticFields.GetObjectValue("CARDTYPE_AMERICANEXPRESS.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='CARDTYPE_DISCOVER']"
        [Register("CARDTYPE_DISCOVER")]
        public static global::IO.Card.Payment.I18n.StringKey CardtypeDiscover
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("CARDTYPE_DISCOVER.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='CARDTYPE_JCB']"
        [Register("CARDTYPE_JCB")]
        public static global::IO.Card.Payment.I18n.StringKey CardtypeJcb
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("CARDTYPE_JCB.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='CARDTYPE_MAESTRO']"
        [Register("CARDTYPE_MAESTRO")]
        public static global::IO.Card.Payment.I18n.StringKey CardtypeMaestro
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("CARDTYPE_MAESTRO.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='CARDTYPE_MASTERCARD']"
        [Register("CARDTYPE_MASTERCARD")]
        public static global::IO.Card.Payment.I18n.StringKey CardtypeMastercard
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("CARDTYPE_MASTERCARD.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='CARDTYPE_VISA']"
        [Register("CARDTYPE_VISA")]
        public static global::IO.Card.Payment.I18n.StringKey CardtypeVisa
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("CARDTYPE_VISA.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='DONE']"
        [Register("DONE")]
        public static global::IO.Card.Payment.I18n.StringKey Done
        {
            // Like the other properties, this allocates a fresh local reference on every read,
            // which is released by the GetObject call below.
            get
            {
                var __v = _members.StaticFields.GetObjectValue("DONE.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='ENTRY_CARDHOLDER_NAME']"
        [Register("ENTRY_CARDHOLDER_NAME")]
        public static global::IO.Card.Payment.I18n.StringKey EntryCardholderName
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("ENTRY_CARDHOLDER_NAME.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='ENTRY_CARD_NUMBER']"
        [Register("ENTRY_CARD_NUMBER")]
        public static global::IO.Card.Payment.I18n.StringKey EntryCardNumber
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("ENTRY_CARD_NUMBER.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='ENTRY_CVV']"
        [Register("ENTRY_CVV")]
        public static global::IO.Card.Payment.I18n.StringKey EntryCvv
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("ENTRY_CVV.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='ENTRY_EXPIRES']"
        [Register("ENTRY_EXPIRES")]
        public static global::IO.Card.Payment.I18n.StringKey EntryExpires
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("ENTRY_EXPIRES.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='ENTRY_POSTAL_CODE']"
        [Register("ENTRY_POSTAL_CODE")]
        public static global::IO.Card.Payment.I18n.StringKey EntryPostalCode
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("ENTRY_POSTAL_CODE.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='ERROR_CAMERA_CONNECT_FAIL']"
        [Register("ERROR_CAMERA_CONNECT_FAIL")]
        public static global::IO.Card.Payment.I18n.StringKey ErrorCameraConnectFail
        {
            // Each property carries the same JNI signature suffix because every constant is a
            // field of type StringKey on StringKey itself.
            get
            {
                var __v = _members.StaticFields.GetObjectValue("ERROR_CAMERA_CONNECT_FAIL.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='ERROR_CAMERA_UNEXPECTED_FAIL']"
        [Register("ERROR_CAMERA_UNEXPECTED_FAIL")]
        public static global::IO.Card.Payment.I18n.StringKey ErrorCameraUnexpectedFail
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("ERROR_CAMERA_UNEXPECTED_FAIL.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='ERROR_NO_DEVICE_SUPPORT']"
        [Register("ERROR_NO_DEVICE_SUPPORT")]
        public static global::IO.Card.Payment.I18n.StringKey ErrorNoDeviceSupport
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("ERROR_NO_DEVICE_SUPPORT.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='EXPIRES_PLACEHOLDER']"
        [Register("EXPIRES_PLACEHOLDER")]
        public static global::IO.Card.Payment.I18n.StringKey ExpiresPlaceholder
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("EXPIRES_PLACEHOLDER.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='KEYBOARD']"
        [Register("KEYBOARD")]
        public static global::IO.Card.Payment.I18n.StringKey Keyboard
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("KEYBOARD.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='MANUAL_ENTRY_TITLE']"
        [Register("MANUAL_ENTRY_TITLE")]
        public static global::IO.Card.Payment.I18n.StringKey ManualEntryTitle
        {
            get
            {
                var __v = _members.StaticFields.GetObjectValue("MANUAL_ENTRY_TITLE.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/field[@name='SCAN_GUIDE']"
        [Register("SCAN_GUIDE")]
        public static global::IO.Card.Payment.I18n.StringKey ScanGuide
        {
            // Last of the constant properties; adding a constant means copying this pattern with
            // the new Java field name in both the Register attribute and the lookup key.
            get
            {
                var __v = _members.StaticFields.GetObjectValue("SCAN_GUIDE.Lio/card/payment/i18n/StringKey;");
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Returns the raw JNI class handle that _members resolved for
        /// io/card/payment/i18n/StringKey, for internal callers that need the jclass directly.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                // The handle is owned by _members' peer type, so callers must not delete it.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the base Java.Lang.Object the shared member table, so instance calls made through
        /// the base class resolve against StringKey's JNI class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                // Returns the single static table rather than a per-instance one; all StringKey
                // peers share it.
                return _members;
            }
        }

        /// <summary>
        /// Lets the base class identify which JNI class this peer type stands for when it
        /// dispatches calls; it is the same handle class_ref returns.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// The managed counterpart of ThresholdClass, telling the base class that StringKey is the
        /// managed type bound to that Java class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                // ManagedPeerType is typeof(StringKey), taken from the second argument given when
                // _members was built.
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Called by GetObject when a Java StringKey reaches managed code with no existing wrapper;
        /// the transfer value says whether this peer takes over the given reference.
        /// </summary>
        internal StringKey(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Built once in the static initializer and shared by every member, so the Java class is
        /// looked up by name on first use and not on each call.
        /// </summary>
        private static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("io/card/payment/i18n/StringKey", typeof(StringKey));

        // Metadata.xml XPath method reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("valueOf", "(Ljava/lang/String;)Lio/card/payment/i18n/StringKey;", "")]
        public static unsafe global::IO.Card.Payment.I18n.StringKey ValueOf(string name)
        {
            // Creates a Java string as a local reference from the managed name. The name must be
            // the Java constant name, for example "CANCEL" and not the C# property name "Cancel".
            IntPtr native_name = JNIEnv.NewString(name);
            // The finally block below frees the Java string whether valueOf returns or throws.
            try
            {
                // One stack-allocated argument slot, which is enough for valueOf's single String
                // parameter; it lives only until this method returns.
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                __args[0] = new global::Java.Interop.JniArgumentValue(native_name);
                // Calls the static Java valueOf(String). For a name that matches no constant, Java
                // throws IllegalArgumentException, which propagates out of this call after the
                // finally runs.
                var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lio/card/payment/i18n/StringKey;", __args);
                // Wraps the returned local reference the same way the constant getters do, so
                // ValueOf("DONE") yields the peer for the same Java object as the Done property.
                return global::Java.Lang.Object.GetObject<global::IO.Card.Payment.I18n.StringKey>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Deletes the local reference to the Java string; without this, repeated calls on
                // one thread would accumulate local references.
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='io.card.payment.i18n']/class[@name='StringKey']/method[@name='values' and count(parameter)=0]"
        [Register("values", "()[Lio/card/payment/i18n/StringKey;", "")]
        public static unsafe global::IO.Card.Payment.I18n.StringKey[] Values()
        {
            // The key is the method name, a dot, then its JNI signature: no parameters, returning
            // an array of StringKey.
            const string __id = "values.()[Lio/card/payment/i18n/StringKey;";
            // Null is passed for the arguments because values() takes none.
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            // GetArray copies each Java element into a managed StringKey array in Java declaration
            // order, and TransferLocalRef releases the Java array reference afterwards.
            var __rsval = (global::IO.Card.Payment.I18n.StringKey[]) JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::IO.Card.Payment.I18n.StringKey));
            // Because Java's values() returns a fresh array on each call, callers can change the
            // returned managed array without affecting later calls.
            return __rsval;
        }
    }
}
