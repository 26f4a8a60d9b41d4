/*
 * Wraps three Java locale classes so .NET code can create them and call their getName and
 * getAdaptedDisplay methods through JNI, and lets Java call back into managed overrides of those
 * methods. Each class keeps one static JniPeerMembers object that ties its JNI class name to its
 * .NET type. Properties, constructors and outbound calls all resolve Java methods through that
 * object. Outbound calls turn .NET arguments into JNI references, invoke the Java method, convert
 * the returned string and free local references on the way. Inbound calls arrive through the n_
 * methods, whose delegates are built lazily by the handler methods named in the Register
 * attributes, and forward to the virtual .NET members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Card.Payment.I18n.Locales
{
    // Metadata.xml XPath class reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsAR']"
    [global::Android.Runtime.Register("io/card/payment/i18n/locales/LocalizedStringsAR", DoNotGenerateAcw = true)]
    public class LocalizedStringsAR : global::Java.Lang.Object, global::IO.Card.Payment.I18n.ISupportedLocale
    {
        /// <summary>
        /// Returns the JNI handle of the Java class LocalizedStringsAR, read from _members; the new
        /// modifier hides an inherited member of the same name, so code in this assembly gets this
        /// class's handle.
        /// </summary>
        internal static new nint class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the base Java.Lang.Object this class's member table, so calls made through the
        /// base resolve against LocalizedStringsAR rather than a parent Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Together with ThresholdType, tells the base class where this wrapper's Java class
        /// boundary lies; the runtime uses it when choosing between virtual and non-virtual Java
        /// calls for managed subclasses.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// The .NET type registered in _members, which is LocalizedStringsAR itself; an instance
        /// whose runtime type differs from it is a managed subclass.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// The runtime uses this to wrap a Java object that already exists; transfer says whether
        /// the wrapper takes over and releases the passed reference or leaves it to the caller.
        /// </summary>
        protected LocalizedStringsAR(nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsAR']/constructor[@name='LocalizedStringsAR' and count(parameter)=0]"
        [global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
        public unsafe LocalizedStringsAR() : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle at this point means a Java peer is already attached, so no second
            // Java object may be created.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // Passes the runtime type so that, for a managed subclass, the Java class registered
            // for that subclass is used; "()V" selects the no-argument Java constructor.
            global::Java.Interop.JniObjectReference obj = _members.InstanceMethods.StartCreateInstance("()V", ((object)this).GetType(), null);
            // The wrapper takes ownership of the new local reference and keeps it as its own
            // handle, releasing the local one.
            SetHandle(obj.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            // Completes the two-step creation begun by StartCreateInstance with the same
            // signature; it receives this wrapper, so SetHandle must already have run.
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Cached delegate for n_GetName; it stays null until GetGetNameHandler first runs and is
        /// reused after that.
        /// </summary>
        static global::System.Delegate? cb_getName;

        /// <summary>
        /// Named in the Register attribute on Name's getter, so the runtime calls it when a managed
        /// subclass overrides Name and getName must be bound; JNINativeWrapper wraps the target so
        /// exceptions are handled before returning to Java.
        /// </summary>
        static global::System.Delegate GetGetNameHandler()
        {
            if (cb_getName is null)
                cb_getName = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetName);
            return cb_getName;
        }

        /// <summary>
        /// Java entry for getName on a managed subclass: it finds the managed object for
        /// native__this without taking over that reference, reads the virtual Name and returns it
        /// as a new Java string reference.
        /// </summary>
        static nint n_GetName(nint jnienv, nint native__this)
        {
            return JNIEnv.NewString(Java.Lang.Object.GetObject<IO.Card.Payment.I18n.Locales.LocalizedStringsAR>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).Name);
        }

        /// <summary>
        /// Cached delegate for the getAdaptedDisplay callback, created on first request in the same
        /// way as cb_getName.
        /// </summary>
        static global::System.Delegate? cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_;

        /// <summary>
        /// Lazily builds the delegate that Java's getAdaptedDisplay is bound to when a managed
        /// subclass overrides GetAdaptedDisplay; the method's name appears in that method's
        /// Register attribute.
        /// </summary>
        static global::System.Delegate GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler()
        {
            if (cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ is null)
                cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L)n_GetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_);
            return cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_;
        }

        /// <summary>
        /// Java passes local references for this, key and country; each is read with DoNotTransfer
        /// because those references belong to the calling Java frame.
        /// </summary>
        static nint n_GetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_(nint jnienv, nint native__this, nint native_key, nint native_country)
        {
            IO.Card.Payment.I18n.Locales.LocalizedStringsAR __this = Java.Lang.Object.GetObject<IO.Card.Payment.I18n.Locales.LocalizedStringsAR>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            IO.Card.Payment.I18n.StringKey? key = Java.Lang.Object.GetObject<IO.Card.Payment.I18n.StringKey>(native_key, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // Copies the Java string into a .NET string; a null Java reference gives null.
            string? country = JNIEnv.GetString(native_country, JniHandleOwnership.DoNotTransfer);
            // The null-forgiving operators only silence nullable warnings, so a null key or
            // country from Java reaches the override as null; its result goes back to Java as a
            // new string reference.
            return JNIEnv.NewString(__this.GetAdaptedDisplay(key!, country!));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsAR']/method[@name='getName' and count(parameter)=0]"
        public virtual unsafe string? Name
        {
            [global::Android.Runtime.Register("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
            get
            {
                // The id joins the Java method name with its JNI signature; _members uses it as
                // the key to look up and cache the method ID.
                const string __id = "getName.()Ljava/lang/String;";
                try
                {
                    // A null argument list fits the zero-parameter signature; the call targets the
                    // Java object behind this wrapper.
                    global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // Reads the returned local reference into a .NET string and deletes it, so
                    // repeated calls do not fill the JNI local reference table; a null Java result
                    // gives null.
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsAR']/method[@name='getAdaptedDisplay' and count(parameter)=2 and parameter[1][@type='io.card.payment.i18n.StringKey'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register("getAdaptedDisplay", "(Lio/card/payment/i18n/StringKey;Ljava/lang/String;)Ljava/lang/String;", "GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler")]
        public virtual unsafe string GetAdaptedDisplay(global::IO.Card.Payment.I18n.StringKey key, string country)
        {
            const string __id = "getAdaptedDisplay.(Lio/card/payment/i18n/StringKey;Ljava/lang/String;)Ljava/lang/String;";

            // Creates a JNI local reference holding a copy of country; the finally block must
            // release it whatever the Java call does.
            var native_country = JNIEnv.NewString(country);
            try
            {
                // Two stack slots, one for each Java parameter in declaration order, key then
                // country; they last only until this method returns.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                // A null key is passed as a zero handle, which Java receives as null; otherwise
                // the key wrapper's existing handle is passed without creating a new reference.
                __args[0] = new JniArgumentValue((key == null) ? IntPtr.Zero : ((global::Java.Lang.Object)key).Handle);
                __args[1] = new JniArgumentValue(native_country);
                // Dispatches getAdaptedDisplay on the Java object; a Java exception thrown there
                // surfaces as a .NET exception, and the finally block still runs.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                // Uses the same conversion as Name: the returned local reference is read and
                // released in one step.
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Frees the country reference created above; without this, each call would hold a
                // local reference until the thread returns to Java.
                JNIEnv.DeleteLocalRef(native_country);
                // Keeps the key wrapper reachable until the Java call ends, so its finalizer
                // cannot release the handle stored in __args[0] while Java still uses it.
                global::System.GC.KeepAlive(key);
            }
        }

        /// <summary>
        /// ISupportedLocale takes a plain Java.Lang.Object; JavaCast gives a StringKey view of the
        /// same Java object, and the call then goes to the virtual overload, so managed overrides
        /// also apply to interface callers.
        /// </summary>
        string? global::IO.Card.Payment.I18n.ISupportedLocale.GetAdaptedDisplay(global::Java.Lang.Object p0, string country)
        {
            return GetAdaptedDisplay(global::Java.Interop.JavaObjectExtensions.JavaCast<IO.Card.Payment.I18n.StringKey>(p0)!, country);
        }

        /// <summary>
        /// One member table per class, created at type initialization and shared by every instance;
        /// it maps the JNI name to LocalizedStringsAR and caches the method IDs looked up by the
        /// ids above.
        /// </summary>
        private static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("io/card/payment/i18n/locales/LocalizedStringsAR", typeof(LocalizedStringsAR));
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsDA']"
    [global::Android.Runtime.Register("io/card/payment/i18n/locales/LocalizedStringsDA", DoNotGenerateAcw = true)]
    public class LocalizedStringsDA : global::Java.Lang.Object, global::IO.Card.Payment.I18n.ISupportedLocale
    {
        /// <summary>
        /// Handle of the Java class LocalizedStringsDA, held by _members, which owns the class
        /// reference.
        /// </summary>
        internal static new nint class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Without this override, the base would look up getName and getAdaptedDisplay on its own
        /// Java class instead of LocalizedStringsDA.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Activation path: the runtime wraps an existing Java LocalizedStringsDA through here
        /// instead of the public constructor, so no Java object is allocated.
        /// </summary>
        protected LocalizedStringsDA(nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsDA']/constructor[@name='LocalizedStringsDA' and count(parameter)=0]"
        [global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
        public unsafe LocalizedStringsDA() : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // Skips allocation when the peer already exists, which keeps one Java object per
            // wrapper.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // Allocation, handle attach and constructor completion have to run in this order, with
            // SetHandle between the two _members calls.
            global::Java.Interop.JniObjectReference obj = _members.InstanceMethods.StartCreateInstance("()V", ((object)this).GetType(), null);
            SetHandle(obj.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Stays null unless Java needs the getName callback for a managed subclass of
        /// LocalizedStringsDA.
        /// </summary>
        static global::System.Delegate? cb_getName;

        static global::System.Delegate GetGetNameHandler()
        {
            if (cb_getName is null)
                cb_getName = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetName);
            return cb_getName;
        }

        /// <summary>
        /// If an override's Name returns null, NewString hands Java a null reference rather than an
        /// empty string.
        /// </summary>
        static nint n_GetName(nint jnienv, nint native__this)
        {
            return JNIEnv.NewString(Java.Lang.Object.GetObject<IO.Card.Payment.I18n.Locales.LocalizedStringsDA>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).Name);
        }

        static global::System.Delegate? cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_;

        /// <summary>
        /// Builds the callback delegate once and then returns the cached instance on later
        /// requests.
        /// </summary>
        static global::System.Delegate GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler()
        {
            if (cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ is null)
                cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L)n_GetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_);
            return cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_;
        }

        /// <summary>
        /// Called from Java with the caller's JNI environment in jnienv when a managed subclass of
        /// LocalizedStringsDA overrides GetAdaptedDisplay.
        /// </summary>
        static nint n_GetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_(nint jnienv, nint native__this, nint native_key, nint native_country)
        {
            IO.Card.Payment.I18n.Locales.LocalizedStringsDA __this = Java.Lang.Object.GetObject<IO.Card.Payment.I18n.Locales.LocalizedStringsDA>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            // GetObject yields null when native_key is a null reference, so key is then null.
            IO.Card.Payment.I18n.StringKey? key = Java.Lang.Object.GetObject<IO.Card.Payment.I18n.StringKey>(native_key, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            string? country = JNIEnv.GetString(native_country, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.GetAdaptedDisplay(key!, country!));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsDA']/method[@name='getName' and count(parameter)=0]"
        public virtual unsafe string? Name
        {
            [global::Android.Runtime.Register("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
            get
            {
                // This key must match the signature in the Register attribute above, or the method
                // lookup fails on the first call.
                const string __id = "getName.()Ljava/lang/String;";
                try
                {
                    // Goes through the DA member table, so the lookup uses LocalizedStringsDA's
                    // getName.
                    global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsDA']/method[@name='getAdaptedDisplay' and count(parameter)=2 and parameter[1][@type='io.card.payment.i18n.StringKey'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register("getAdaptedDisplay", "(Lio/card/payment/i18n/StringKey;Ljava/lang/String;)Ljava/lang/String;", "GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler")]
        public virtual unsafe string GetAdaptedDisplay(global::IO.Card.Payment.I18n.StringKey key, string country)
        {
            // Method key for _members, built from the same name and signature as the Register
            // attribute.
            const string __id = "getAdaptedDisplay.(Lio/card/payment/i18n/StringKey;Ljava/lang/String;)Ljava/lang/String;";

            // Must precede the try so the finally block always has a reference to delete.
            var native_country = JNIEnv.NewString(country);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                // A null key becomes a Java null here instead of throwing on the Handle access.
                __args[0] = new JniArgumentValue((key == null) ? IntPtr.Zero : ((global::Java.Lang.Object)key).Handle);
                __args[1] = new JniArgumentValue(native_country);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                // The caller receives a .NET copy; the Java result reference does not outlive this
                // line.
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Runs even when the Java call throws, so an exception leaks no local reference.
                JNIEnv.DeleteLocalRef(native_country);
                // Without this, the GC could collect key after its handle was read into __args,
                // before Java finished using it.
                global::System.GC.KeepAlive(key);
            }
        }

        /// <summary>
        /// A caller holding this object as ISupportedLocale arrives here; the key is cast to
        /// StringKey and reaches the same Java getAdaptedDisplay as a direct call.
        /// </summary>
        string? global::IO.Card.Payment.I18n.ISupportedLocale.GetAdaptedDisplay(global::Java.Lang.Object p0, string country)
        {
            return GetAdaptedDisplay(global::Java.Interop.JavaObjectExtensions.JavaCast<IO.Card.Payment.I18n.StringKey>(p0)!, country);
        }

        /// <summary>
        /// Ties the JNI name LocalizedStringsDA to this .NET type; every JNI lookup in the class
        /// goes through this one instance.
        /// </summary>
        private static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("io/card/payment/i18n/locales/LocalizedStringsDA", typeof(LocalizedStringsDA));
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsDE']"
    [global::Android.Runtime.Register("io/card/payment/i18n/locales/LocalizedStringsDE", DoNotGenerateAcw = true)]
    public class LocalizedStringsDE : global::Java.Lang.Object, global::IO.Card.Payment.I18n.ISupportedLocale
    {
        /// <summary>
        /// Handle of the Java class LocalizedStringsDE from the shared member table.
        /// </summary>
        internal static new nint class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Points the base class at the DE member table for all inherited JNI lookups.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java LocalizedStringsDE object; the transfer value decides who
        /// releases javaReference.
        /// </summary>
        protected LocalizedStringsDE(nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsDE']/constructor[@name='LocalizedStringsDE' and count(parameter)=0]"
        [global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
        public unsafe LocalizedStringsDE() : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when the runtime has already bound a Java peer to this wrapper.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // For an exact LocalizedStringsDE, the runtime type equals ThresholdType; for a
            // managed subclass it differs and selects that subclass's Java class.
            global::Java.Interop.JniObjectReference obj = _members.InstanceMethods.StartCreateInstance("()V", ((object)this).GetType(), null);
            SetHandle(obj.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        static global::System.Delegate? cb_getName;

        static global::System.Delegate GetGetNameHandler()
        {
            if (cb_getName is null)
                cb_getName = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetName);
            return cb_getName;
        }

        /// <summary>
        /// Reads Name through the managed object so a managed override, not the Java method,
        /// supplies the value.
        /// </summary>
        static nint n_GetName(nint jnienv, nint native__this)
        {
            return JNIEnv.NewString(Java.Lang.Object.GetObject<IO.Card.Payment.I18n.Locales.LocalizedStringsDE>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).Name);
        }

        static global::System.Delegate? cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_;

        static global::System.Delegate GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler()
        {
            if (cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ is null)
                cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L)n_GetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_);
            return cb_getAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the Java references to .NET values and hands them to the virtual
        /// GetAdaptedDisplay, returning its string to Java.
        /// </summary>
        static nint n_GetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_(nint jnienv, nint native__this, nint native_key, nint native_country)
        {
            IO.Card.Payment.I18n.Locales.LocalizedStringsDE __this = Java.Lang.Object.GetObject<IO.Card.Payment.I18n.Locales.LocalizedStringsDE>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            IO.Card.Payment.I18n.StringKey? key = Java.Lang.Object.GetObject<IO.Card.Payment.I18n.StringKey>(native_key, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            string? country = JNIEnv.GetString(native_country, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.GetAdaptedDisplay(key!, country!));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsDE']/method[@name='getName' and count(parameter)=0]"
        public virtual unsafe string? Name
        {
            [global::Android.Runtime.Register("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
            get
            {
                const string __id = "getName.()Ljava/lang/String;";
                try
                {
                    // The call goes through the DE member table, so getName is resolved on
                    // LocalizedStringsDE.
                    global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='io.card.payment.i18n.locales']/class[@name='LocalizedStringsDE']/method[@name='getAdaptedDisplay' and count(parameter)=2 and parameter[1][@type='io.card.payment.i18n.StringKey'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register("getAdaptedDisplay", "(Lio/card/payment/i18n/StringKey;Ljava/lang/String;)Ljava/lang/String;", "GetGetAdaptedDisplay_Lio_card_payment_i18n_StringKey_Ljava_lang_String_Handler")]
        public virtual unsafe string GetAdaptedDisplay(global::IO.Card.Payment.I18n.StringKey key, string country)
        {
            const string __id = "getAdaptedDisplay.(Lio/card/payment/i18n/StringKey;Ljava/lang/String;)Ljava/lang/String;";

            // The local reference for country is released in the finally block below.
            var native_country = JNIEnv.NewString(country);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                // The key's handle stays owned by its wrapper; only country needed a new
                // reference.
                __args[0] = new JniArgumentValue((key == null) ? IntPtr.Zero : ((global::Java.Lang.Object)key).Handle);
                __args[1] = new JniArgumentValue(native_country);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Releases country's reference and then keeps key alive, so both stay valid
                // through the Java call.
                JNIEnv.DeleteLocalRef(native_country);
                global::System.GC.KeepAlive(key);
            }
        }

        /// <summary>
        /// Same interface bridge as in the other two classes: the key is cast to StringKey and
        /// passed to the virtual overload.
        /// </summary>
        string? global::IO.Card.Payment.I18n.ISupportedLocale.GetAdaptedDisplay(global::Java.Lang.Object p0, string country)
        {
            return GetAdaptedDisplay(global::Java.Interop.JavaObjectExtensions.JavaCast<IO.Card.Payment.I18n.StringKey>(p0)!, country);
        }

        /// <summary>
        /// Static member table for LocalizedStringsDE, created once and used by every property,
        /// constructor and call in this class.
        /// </summary>
        private static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("io/card/payment/i18n/locales/LocalizedStringsDE", typeof(LocalizedStringsDE));
    }
}
