/*
 * Connects managed code and a Java object implementing IMfiFelica in both directions. The
 * SelectTimeout getter only calls Java. Every other member has three parts. A public managed
 * member looks up the Java method ID once and caches it, converts its arguments to JNI values,
 * calls the method on Handle, and wraps the returned local reference. A static n_ entry point
 * takes the JNI environment and receiver handle, turns the raw handles back into managed values,
 * calls the matching IMfiFelica member, and returns a new local reference. A Get...Handler method
 * builds and caches the delegate for that entry point. Temporary Java strings are deleted only
 * after the Java call has returned and its result is wrapped.
 */
using System;
using Android.Runtime;
using Com.Torvaria.Mfc;

namespace Com.Torvaria.Mfc.Mfi
{ 
    internal partial class IMfiFelicaInvoker : global::Java.Lang.Object, global::Com.Torvaria.Mfc.Mfi.IMfiFelica {
        /// <summary>
        /// SelectTimeout プロパティ（Java メソッド <c>getSelectTimeout()</c> への P/Invoke）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfoInt SelectTimeout {
             // The lookup runs only while id_getSelectTimeout is still IntPtr.Zero, so later reads
             // reuse the stored ID. If two threads race on the first read, both look up and store
             // the same ID. The descriptor string must match the Java getter's signature exactly,
             // or the lookup fails on the first read.
             get {
                if (id_getSelectTimeout == IntPtr.Zero) {
                    id_getSelectTimeout = JNIEnv.GetMethodID (class_ref, "getSelectTimeout", "()Lcom/torvaria/mfc/FelicaResultInfoInt;");
                }
                // TransferLocalRef hands the local reference from CallObjectMethod over to
                // GetObject, which takes ownership and releases it, so nothing here deletes it
                // again. The trailing ! only quiets the nullable warning. If the Java getter
                // returns null, that null reaches the caller without a check.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod(Handle, id_getSelectTimeout), JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetGetSystemCodeHandler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい getSystemCode ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetGetSystemCodeHandler() {
            // The delegate is created once and kept in cb_getSystemCode. That field is static,
            // since this method is static, so the delegate stays reachable while native code holds
            // only a function pointer to it. Without the cache, every call would build a new
            // delegate. JNINativeWrapper.CreateDelegate wraps n_GetSystemCode so that a managed
            // exception is raised on the Java side instead of crossing the JNI boundary.
            if (cb_getSystemCode == null)
                cb_getSystemCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSystemCode);
            return cb_getSystemCode;
        }

        /// <summary>
        /// Java <c>getSystemCode</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <returns>.NET が期待する形式に変換した getSystemCode の戻り値（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_GetSystemCode (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer is used because native__this belongs to the JNI caller and must not be
            // freed here. GetObject returns the managed peer for that Java object as IMfiFelica,
            // so the property read below goes to whatever implementation that peer has.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // ToLocalJniHandle creates a new local reference for the returned object, and
            // ownership of it passes to the JNI caller. The managed result object is left as it
            // is.
            return JNIEnv.ToLocalJniHandle (__this.SystemCode);
        }

        /// <summary>
        /// SystemCode プロパティ（Java メソッド <c>getSystemCode()</c> への P/Invoke）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfoInt SystemCode {
             get {
                // Zero means the ID has not been resolved yet. The found ID is kept for all later
                // reads, so the name and descriptor lookup against class_ref happens once per
                // field.
                if (id_getSystemCode == IntPtr.Zero) {
                    id_getSystemCode = JNIEnv.GetMethodID (class_ref, "getSystemCode", "()Lcom/torvaria/mfc/FelicaResultInfoInt;");
                }
                // Same ownership rule as SelectTimeout: the local reference from Java is taken
                // over by GetObject, and a null Java result passes through unchecked.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod(Handle, id_getSystemCode), JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetGetUnsupportMfiService1CardPositionHandler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい getUnsupportMfiService1CardPosition ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetGetUnsupportMfiService1CardPositionHandler() {
            // Cached the same way as the SystemCode handler. The cast must name a delegate type
            // whose signature matches n_GetUnsupportMfiService1CardPosition, which has two IntPtr
            // parameters and an IntPtr result, or the code does not compile.
            if (cb_getUnsupportMfiService1CardPosition == null)
                cb_getUnsupportMfiService1CardPosition = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_GetUnsupportMfiService1CardPosition);
            return cb_getUnsupportMfiService1CardPosition;
        }

        /// <summary>
        /// Java <c>getUnsupportMfiService1CardPosition</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <returns>.NET が期待する形式に変換した getUnsupportMfiService1CardPosition の戻り値（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_GetUnsupportMfiService1CardPosition (IntPtr jnienv, IntPtr native__this)
        {
            // The receiver handle is borrowed, not owned, so it is wrapped with DoNotTransfer.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The property value becomes a fresh local reference for Java. A null value gives no
            // object to reference.
            return JNIEnv.ToLocalJniHandle (__this.UnsupportMfiService1CardPosition);
        }

        /// <summary>
        /// UnsupportMfiService1CardPosition プロパティ（Java メソッド <c>getUnsupportMfiService1CardPosition()</c> への P/Invoke）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfoInt UnsupportMfiService1CardPosition {
             get {
                // This field is resolved separately from the other getters' fields. An ID calls
                // whichever method it was resolved for, so each getter must read and write only
                // its own field.
                if (id_getUnsupportMfiService1CardPosition == IntPtr.Zero) {
                    id_getUnsupportMfiService1CardPosition = JNIEnv.GetMethodID (class_ref, "getUnsupportMfiService1CardPosition", "()Lcom/torvaria/mfc/FelicaResultInfoInt;");
                }
                // The returned FelicaResultInfoInt wraps the Java object, and ownership of its
                // local reference moves to GetObject.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod(Handle, id_getUnsupportMfiService1CardPosition), JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetAccess_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_Handler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい access ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetAccess_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_Handler() {
            // The cast names the delegate type for a method taking the environment, the receiver
            // and three handles, and returning a handle. It must match the five IntPtr parameters
            // of the n_ method it wraps. The cached delegate is reused for the life of the
            // process.
            if (cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ == null)
                cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_L) n_Access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_);
            return cb_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_;
        }

        /// <summary>
        /// Java <c>access(java.lang.String,java.lang.String,com.torvaria.mfc.mfi.ICardAccessEventCallback)</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <param name="native_p0"><c>p0</c> 引数の JNI ローカル参照（Java <c>java.lang.String</c> を想定）。</param>
        /// <param name="native_p1"><c>p1</c> 引数の JNI ローカル参照（Java <c>java.lang.String</c> を想定）。</param>
        /// <param name="native_p2"><c>p2</c> 引数の JNI ローカル参照（Java <c>com.torvaria.mfc.mfi.ICardAccessEventCallback</c> を想定）。</param>
        /// <returns>access の結果（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_Access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            // The receiver is borrowed from the JNI caller, so it is wrapped without taking
            // ownership.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Both string handles are read with DoNotTransfer because the Java caller still owns
            // them. The managed strings that result do not depend on the handles after this point.
            string? __arg0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string? __arg1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            // The callback handle is wrapped as ICardAccessEventCallback without taking ownership.
            // The ! only silences the nullable warning, and the variable is declared nullable, so
            // it may still hold null.
            global::Com.Torvaria.Mfc.Mfi.ICardAccessEventCallback? __arg2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardAccessEventCallback> (native_p2, JniHandleOwnership.DoNotTransfer)!;
            // Arguments go to Access in the Java parameter order p0, p1, p2. The FelicaResultInfo
            // it returns is handed back as a new local reference that the Java side owns.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Access (__arg0, __arg1, __arg2));
            return __ret;
        }

        /// <summary>
        /// Access（Java <c>access(java.lang.String,java.lang.String,com.torvaria.mfc.mfi.ICardAccessEventCallback)</c> への P/Invoke）。
        /// </summary>
        public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Access (string? p0, string? p1, global::Com.Torvaria.Mfc.Mfi.ICardAccessEventCallback? p2)
        {
            // The descriptor lists String, String and ICardAccessEventCallback, then
            // FelicaResultInfo as the return type. Changing a parameter type here without changing
            // the JValue array below would call Java with mismatched arguments.
            if (id_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ == IntPtr.Zero) {
                id_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_ = JNIEnv.GetMethodID (class_ref, "access", "(Ljava/lang/String;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardAccessEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
            }
            // Each managed string becomes a Java string local reference owned by this method. Both
            // are released only after the call.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            // stackalloc places three JValue slots on the stack, so they vanish when the method
            // returns. Their count and order must match the descriptor: index 0 holds p0, index 1
            // holds p1 and index 2 holds p2.
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (native_p1);
            // A callback is passed by the Handle of its Java peer, so p2 must derive from
            // Java.Lang.Object; the cast throws InvalidCastException otherwise. A null p2 becomes
            // IntPtr.Zero, which JNI delivers to Java as null.
            __args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                // The result is wrapped while both string references are still alive. Java may
                // read the string arguments for as long as the call runs, so deleting them before
                // CallObjectMethod would pass dead references.
                global::Com.Torvaria.Mfc.FelicaResultInfo __result = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_access_Ljava_lang_String_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardAccessEventCallback_, __args), JniHandleOwnership.TransferLocalRef)!;
            // Without these deletes, each Access call would leave two local references behind. In
            // a long-running loop they can fill the JNI local reference table.
            JNIEnv.DeleteLocalRef (native_p0);
            JNIEnv.DeleteLocalRef (native_p1);
            return __result;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい activateFelica ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler() {
            // The cast must match n_ActivateFelica's four IntPtr parameters: environment,
            // receiver, string handle and listener handle. The cached delegate is returned on
            // every later call.
            if (cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ == null)
                cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L) n_ActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_);
            return cb_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_;
        }

        /// <summary>
        /// Java <c>activateFelica(java.lang.String,com.torvaria.mfc.IFelicaEventListener)</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <param name="native_p0"><c>p0</c> 引数の JNI ローカル参照（Java <c>java.lang.String</c> を想定）。</param>
        /// <param name="native_p1"><c>p1</c> 引数の JNI ローカル参照（Java <c>com.torvaria.mfc.IFelicaEventListener</c> を想定）。</param>
        /// <returns>activateFelica の結果（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_ActivateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            // The borrowed receiver is wrapped as IMfiFelica so the call below can reach the
            // managed ActivateFelica.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? __arg0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // The listener handle stays owned by the Java caller, which is why DoNotTransfer is
            // used when wrapping it as IFelicaEventListener.
            global::Com.Torvaria.Mfc.IFelicaEventListener? __arg1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.IFelicaEventListener> (native_p1, JniHandleOwnership.DoNotTransfer)!;
            // The result is turned into a new local reference for Java, and the managed
            // FelicaResultInfo is not otherwise touched.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ActivateFelica (__arg0, __arg1));
            return __ret;
        }

        /// <summary>
        /// ActivateFelica（Java <c>activateFelica(java.lang.String,com.torvaria.mfc.IFelicaEventListener)</c> への P/Invoke）。
        /// </summary>
        public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo ActivateFelica (string? p0, global::Com.Torvaria.Mfc.IFelicaEventListener? p1)
        {
            // The descriptor takes a String and an IFelicaEventListener and returns
            // FelicaResultInfo. The ID is resolved only while the field is zero.
            if (id_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ == IntPtr.Zero) {
                id_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_ = JNIEnv.GetMethodID (class_ref, "activateFelica", "(Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;");
            }
            // Only p0 needs a temporary Java string. The listener already has a Java handle of its
            // own, so native_p0 is the only reference to release afterwards.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // There are two stack slots, in descriptor order: the string at index 0 and the
            // listener at index 1.
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_p0);
            // The listener is passed by its peer Handle, so an implementation that does not derive
            // from Java.Lang.Object fails the cast. A null listener is sent as a JNI null.
            __args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // The result is wrapped before native_p0 is deleted, because Java may use the
                // string throughout the call.
                global::Com.Torvaria.Mfc.FelicaResultInfo __result = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_activateFelica_Ljava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_, __args), JniHandleOwnership.TransferLocalRef)!;
            // This release is needed to keep repeated calls from piling up local references.
            JNIEnv.DeleteLocalRef (native_p0);
            return __result;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetCancelCardOperationHandler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい cancelCardOperation ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetCancelCardOperationHandler() {
            // The cached delegate wraps n_CancelCardOperation. Its cast must match a two-parameter
            // entry point that returns a handle.
            if (cb_cancelCardOperation == null)
                cb_cancelCardOperation = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_CancelCardOperation);
            return cb_cancelCardOperation;
        }

        /// <summary>
        /// Java <c>cancelCardOperation</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <returns>.NET が期待する形式に変換した cancelCardOperation の戻り値（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_CancelCardOperation (IntPtr jnienv, IntPtr native__this)
        {
            // This entry point forwards with no arguments: it wraps the borrowed receiver, calls
            // CancelCardOperation and returns the result as a new local reference.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.CancelCardOperation ());
        }

        /// <summary>
        /// CancelCardOperation（Java <c>cancelCardOperation()</c> への P/Invoke）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfo CancelCardOperation ()
        {
            // A parameterless Java method needs no JValue array, so this member uses the
            // CallObjectMethod overload without arguments and has no unsafe block.
            if (id_cancelCardOperation == IntPtr.Zero) {
                id_cancelCardOperation = JNIEnv.GetMethodID (class_ref, "cancelCardOperation", "()Lcom/torvaria/mfc/FelicaResultInfo;");
            }
                // GetObject owns the returned local reference from here on. A null Java result
                // reaches the caller as null despite the !.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_cancelCardOperation), JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetCancelMfiOfflineHandler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい cancelMfiOffline ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetCancelMfiOfflineHandler() {
            // Same one-time delegate caching as the other handlers, here for n_CancelMfiOffline.
            if (cb_cancelMfiOffline == null)
                cb_cancelMfiOffline = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_CancelMfiOffline);
            return cb_cancelMfiOffline;
        }

        /// <summary>
        /// Java <c>cancelMfiOffline</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <returns>.NET が期待する形式に変換した cancelMfiOffline の戻り値（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_CancelMfiOffline (IntPtr jnienv, IntPtr native__this)
        {
            // The borrowed receiver is wrapped, CancelMfiOffline is invoked on it, and the result
            // goes back to Java as a fresh local reference.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.CancelMfiOffline ());
        }

        /// <summary>
        /// CancelMfiOffline（Java <c>cancelMfiOffline()</c> への P/Invoke）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfo CancelMfiOffline ()
        {
            // This member and CancelOffline use separate ID fields. They must stay separate, since
            // an ID calls the Java method it was resolved for no matter which managed member uses
            // it.
            if (id_cancelMfiOffline == IntPtr.Zero) {
                id_cancelMfiOffline = JNIEnv.GetMethodID (class_ref, "cancelMfiOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;");
            }
                // The FelicaResultInfo wrapper takes over the local reference that Java returned.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_cancelMfiOffline), JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetCancelOfflineHandler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい cancelOffline ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetCancelOfflineHandler() {
            // The delegate for n_CancelOffline is created on first request and reused afterwards.
            if (cb_cancelOffline == null)
                cb_cancelOffline = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_CancelOffline);
            return cb_cancelOffline;
        }

        /// <summary>
        /// Java <c>cancelOffline</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <returns>.NET が期待する形式に変換した cancelOffline の戻り値（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_CancelOffline (IntPtr jnienv, IntPtr native__this)
        {
            // The receiver handle is borrowed for the duration of this call only.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.CancelOffline ());
        }

        /// <summary>
        /// CancelOffline（Java <c>cancelOffline()</c> への P/Invoke）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfo CancelOffline ()
        {
            // This ID is resolved by the name cancelOffline, distinct from cancelMfiOffline. The
            // descriptor has no parameters and a FelicaResultInfo result.
            if (id_cancelOffline == IntPtr.Zero) {
                id_cancelOffline = JNIEnv.GetMethodID (class_ref, "cancelOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;");
            }
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_cancelOffline), JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetCheckAndRecoverCrsStateHandler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい checkAndRecoverCrsState ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetCheckAndRecoverCrsStateHandler() {
            // The delegate for n_CheckAndRecoverCrsState is cached in a static field so native
            // code keeps a live target.
            if (cb_checkAndRecoverCrsState == null)
                cb_checkAndRecoverCrsState = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_CheckAndRecoverCrsState);
            return cb_checkAndRecoverCrsState;
        }

        /// <summary>
        /// Java <c>checkAndRecoverCrsState</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <returns>.NET が期待する形式に変換した checkAndRecoverCrsState の戻り値（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_CheckAndRecoverCrsState (IntPtr jnienv, IntPtr native__this)
        {
            // The result here is a FelicaResultInfoBoolean, yet it still crosses back to Java as
            // an object handle.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.CheckAndRecoverCrsState ());
        }

        /// <summary>
        /// CheckAndRecoverCrsState（Java <c>checkAndRecoverCrsState()</c> への P/Invoke）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfoBoolean CheckAndRecoverCrsState ()
        {
            if (id_checkAndRecoverCrsState == IntPtr.Zero) {
                // Unlike the cancel members, the descriptor's return type is
                // FelicaResultInfoBoolean. The GetObject type argument below must agree with it,
                // or the wrapper would not match the object Java returns.
                id_checkAndRecoverCrsState = JNIEnv.GetMethodID (class_ref, "checkAndRecoverCrsState", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;");
            }
                // Ownership of the returned local reference moves to the FelicaResultInfoBoolean
                // wrapper.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (JNIEnv.CallObjectMethod (Handle, id_checkAndRecoverCrsState), JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetCheckChipFormattingHandler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい checkChipFormatting ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetCheckChipFormattingHandler() {
            // The delegate for n_CheckChipFormatting is created once and returned on every later
            // request.
            if (cb_checkChipFormatting == null)
                cb_checkChipFormatting = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_CheckChipFormatting);
            return cb_checkChipFormatting;
        }

        /// <summary>
        /// Java <c>checkChipFormatting</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <returns>.NET が期待する形式に変換した checkChipFormatting の戻り値（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_CheckChipFormatting (IntPtr jnienv, IntPtr native__this)
        {
            // The borrowed receiver is wrapped with DoNotTransfer so the JNI caller's reference is
            // left intact.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.CheckChipFormatting ());
        }

        /// <summary>
        /// CheckChipFormatting（Java <c>checkChipFormatting()</c> への P/Invoke）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfoInt CheckChipFormatting ()
        {
            if (id_checkChipFormatting == IntPtr.Zero) {
                // The return type in this descriptor is FelicaResultInfoInt, matching the type
                // requested from GetObject below.
                id_checkChipFormatting = JNIEnv.GetMethodID (class_ref, "checkChipFormatting", "()Lcom/torvaria/mfc/FelicaResultInfoInt;");
            }
                // The wrapper takes over the local reference from CallObjectMethod, so no
                // DeleteLocalRef is needed here.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (JNIEnv.CallObjectMethod (Handle, id_checkChipFormatting), JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetCheckOnlineAccessHandler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい checkOnlineAccess ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetCheckOnlineAccessHandler() {
            // The cached delegate for n_CheckOnlineAccess follows the same two-parameter shape as
            // the other argument-less members.
            if (cb_checkOnlineAccess == null)
                cb_checkOnlineAccess = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_CheckOnlineAccess);
            return cb_checkOnlineAccess;
        }

        /// <summary>
        /// Java <c>checkOnlineAccess</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <returns>.NET が期待する形式に変換した checkOnlineAccess の戻り値（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_CheckOnlineAccess (IntPtr jnienv, IntPtr native__this)
        {
            // The receiver is wrapped and the managed CheckOnlineAccess result goes back as a new
            // local reference.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.CheckOnlineAccess ());
        }

        /// <summary>
        /// CheckOnlineAccess（Java <c>checkOnlineAccess()</c> への P/Invoke）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfo CheckOnlineAccess ()
        {
            if (id_checkOnlineAccess == IntPtr.Zero) {
                // This is a parameterless descriptor returning FelicaResultInfo, resolved against
                // class_ref on first use.
                id_checkOnlineAccess = JNIEnv.GetMethodID (class_ref, "checkOnlineAccess", "()Lcom/torvaria/mfc/FelicaResultInfo;");
            }
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_checkOnlineAccess), JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_Handler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい clearMemory ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_Handler() {
            // The cast must match n_ClearMemory's three IntPtr parameters: environment, receiver
            // and callback handle.
            if (cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ == null)
                cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L) n_ClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_);
            return cb_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_;
        }

        /// <summary>
        /// Java <c>clearMemory(com.torvaria.mfc.mfi.IMemoryClearEventCallback)</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <param name="native_p0"><c>p0</c> 引数の JNI ローカル参照（Java <c>com.torvaria.mfc.mfi.IMemoryClearEventCallback</c> を想定）。</param>
        /// <returns>clearMemory の結果（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_ClearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The IMemoryClearEventCallback handle is wrapped without taking ownership. The ! does
            // not turn a null handle into a non-null value.
            global::Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallback? __arg0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallback> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            // ClearMemory's result is returned to Java as a new local reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ClearMemory (__arg0));
            return __ret;
        }

        /// <summary>
        /// ClearMemory（Java <c>clearMemory(IMemoryClearEventCallback)</c> への P/Invoke）。
        /// </summary>
        public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo ClearMemory (global::Com.Torvaria.Mfc.Mfi.IMemoryClearEventCallback? p0)
        {
            if (id_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ == IntPtr.Zero) {
                id_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_ = JNIEnv.GetMethodID (class_ref, "clearMemory", "(Lcom/torvaria/mfc/mfi/IMemoryClearEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
            }
            // The only argument is a callback with its own Java handle, so there is no temporary
            // string and no cleanup step after the call.
            JValue* __args = stackalloc JValue [1];
            // The callback is passed by its peer Handle. A null p0 becomes IntPtr.Zero, and a
            // non-Java.Lang.Object implementation fails the cast.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // With nothing to release, the wrapped result is returned directly from the call
                // expression.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_clearMemory_Lcom_torvaria_mfc_mfi_IMemoryClearEventCallback_, __args), JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetClearMfiAccountHandler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい clearMfiAccount ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetClearMfiAccountHandler() {
            // The delegate for n_ClearMfiAccount is built lazily and kept alive in its static
            // field.
            if (cb_clearMfiAccount == null)
                cb_clearMfiAccount = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_ClearMfiAccount);
            return cb_clearMfiAccount;
        }

        /// <summary>
        /// Java <c>clearMfiAccount</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <returns>.NET が期待する形式に変換した clearMfiAccount の戻り値（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_ClearMfiAccount (IntPtr jnienv, IntPtr native__this)
        {
            // The receiver is borrowed, wrapped, and asked for ClearMfiAccount. Its result crosses
            // back as a fresh local reference.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.ClearMfiAccount ());
        }

        /// <summary>
        /// ClearMfiAccount（Java <c>clearMfiAccount()</c> を P/Invoke で呼び出し、<c>Com.Torvaria.Mfc.FelicaResultInfo</c> を返します）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfo ClearMfiAccount ()
        {
            if (id_clearMfiAccount == IntPtr.Zero) {
                // This is a parameterless descriptor with a FelicaResultInfo return type, looked
                // up once while the field is zero.
                id_clearMfiAccount = JNIEnv.GetMethodID (class_ref, "clearMfiAccount", "()Lcom/torvaria/mfc/FelicaResultInfo;");
            }
            // GetObject takes ownership of the local reference Java returned.
            return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_clearMfiAccount), JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetCloseHandler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい close ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetCloseHandler() {
            // The delegate for n_Close is cached like the others. Native code keeps calling the
            // same instance.
            if (cb_close == null)
                cb_close = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_Close);
            return cb_close;
        }

        /// <summary>
        /// Java <c>close</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <returns>.NET が期待する形式に変換した close の戻り値（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_Close (IntPtr jnienv, IntPtr native__this)
        {
            // The receiver is wrapped with DoNotTransfer, and Close is invoked on the managed
            // peer.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Close ());
        }

        /// <summary>
        /// Close（Java <c>close()</c> を P/Invoke で呼び出し、<c>Com.Torvaria.Mfc.FelicaResultInfo</c> を返します）。
        /// </summary>
        public global::Com.Torvaria.Mfc.FelicaResultInfo Close ()
        {
            if (id_close == IntPtr.Zero) {
                // This ID is resolved by the name close with no parameters and a FelicaResultInfo
                // result.
                id_close = JNIEnv.GetMethodID (class_ref, "close", "()Lcom/torvaria/mfc/FelicaResultInfo;");
            }
            // The returned local reference belongs to the wrapper from here on.
            return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_close), JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetDelete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_Handler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい delete ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetDelete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_Handler() {
            // The cast must match the five IntPtr parameters of the delete entry point:
            // environment, receiver, card, string and callback handles.
            if (cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ == null)
                cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLLL_L) n_Delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_);
            return cb_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_;
        }

        /// <summary>
        /// Java <c>delete(com.torvaria.mfc.mfi.CardInfo,java.lang.String,com.torvaria.mfc.mfi.ICardDeleteEventCallback)</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <param name="native_p0"><c>p0</c> 引数の JNI ローカル参照（Java <c>com.torvaria.mfc.mfi.CardInfo</c> を想定）。</param>
        /// <param name="native_p1"><c>p1</c> 引数の JNI ローカル参照（Java <c>java.lang.String</c> を想定）。</param>
        /// <param name="native_p2"><c>p2</c> 引数の JNI ローカル参照（Java <c>com.torvaria.mfc.mfi.ICardDeleteEventCallback</c> を想定）。</param>
        /// <returns>delete の結果（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_Delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The CardInfo handle is wrapped as a managed peer without taking ownership from the
            // Java caller.
            global::Com.Torvaria.Mfc.Mfi.CardInfo? __arg0 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.CardInfo> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            // The string handle is also borrowed, so it is read with DoNotTransfer.
            string? __arg1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            // The delete callback is wrapped the same way. Its variable is declared nullable
            // despite the !.
            global::Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallback? __arg2 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallback> (native_p2, JniHandleOwnership.DoNotTransfer)!;
            // Arguments go to Delete in Java order, and the result is returned as a new local
            // reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Delete (__arg0, __arg1, __arg2));
            return __ret;
        }

        /// <summary>
        /// Delete（Java <c>delete(com.torvaria.mfc.mfi.CardInfo,java.lang.String,com.torvaria.mfc.mfi.ICardDeleteEventCallback)</c> への P/Invoke）。
        /// </summary>
        public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Delete (global::Com.Torvaria.Mfc.Mfi.CardInfo p0, string p1, global::Com.Torvaria.Mfc.Mfi.ICardDeleteEventCallback? p2)
        {
            if (id_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ == IntPtr.Zero) {
                // The descriptor's parameter order is CardInfo, String, ICardDeleteEventCallback.
                // The JValue slots below must follow that same order.
                id_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_ = JNIEnv.GetMethodID (class_ref, "delete", "(Lcom/torvaria/mfc/mfi/CardInfo;Ljava/lang/String;Lcom/torvaria/mfc/mfi/ICardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
            }
            // Only p1 is a string needing a temporary Java reference. p0 and p2 are passed through
            // their existing peer handles.
            IntPtr native_p1 = JNIEnv.NewString (p1);
            JValue* __args = stackalloc JValue [3];
            // p0 is declared non-nullable, yet a null reference still maps to a JNI null here. A
            // non-null p0 is cast to Java.Lang.Object to reach its Handle.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JValue (native_p1);
            // The callback uses the same null-to-zero and cast rule as p0.
            __args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                // The result is wrapped while native_p1 is still valid, because Java may read the
                // string until the call returns.
                global::Com.Torvaria.Mfc.FelicaResultInfo __result = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_delete_Lcom_torvaria_mfc_mfi_CardInfo_Ljava_lang_String_Lcom_torvaria_mfc_mfi_ICardDeleteEventCallback_, __args), JniHandleOwnership.TransferLocalRef)!;
            // Releasing the temporary string here keeps repeated Delete calls from accumulating
            // local references.
            JNIEnv.DeleteLocalRef (native_p1);
            return __result;
        }

        /// <summary>
        /// JNI ベースのネイティブ呼び出しについて、「GetDeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_Handler()」メソッドを処理します。
        /// </summary>
        /// <returns>新しい deleteUnsupportMfiService1Card ネイティブ メソッド ハンドラー。</returns>
        private static Delegate GetDeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_Handler() {
            // The cast must match the four IntPtr parameters of the deleteUnsupportMfiService1Card
            // entry point.
            if (cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ == null)
                cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L) n_DeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_);
            return cb_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_;
        }

        /// <summary>
        /// Java <c>deleteUnsupportMfiService1Card(java.lang.String,com.torvaria.mfc.mfi.IUnsupportMfiService1CardDeleteEventCallback)</c> ネイティブ メソッドのマネージ実装（P/Invoke エントリポイント）。
        /// </summary>
        /// <param name="jnienv">ネイティブ JNIEnv ポインタ。</param>
        /// <param name="native__this">レシーバー インスタンスの JNI ネイティブ ハンドル。</param>
        /// <param name="native_p0"><c>p0</c> 引数の JNI ローカル参照（Java <c>java.lang.String</c> を想定）。</param>
        /// <param name="native_p1"><c>p1</c> 引数の JNI ローカル参照（Java <c>com.torvaria.mfc.mfi.IUnsupportMfiService1CardDeleteEventCallback</c> を想定）。</param>
        /// <returns>deleteUnsupportMfiService1Card の結果（Java 戻りオブジェクトのネイティブ ハンドル）。</returns>
        private static IntPtr n_DeleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            // The receiver is borrowed from the JNI caller and wrapped as IMfiFelica.
            global::Com.Torvaria.Mfc.Mfi.IMfiFelica __this = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IMfiFelica> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The string handle remains owned by the Java caller and is only read here.
            string? __arg0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // The callback handle is wrapped as IUnsupportMfiService1CardDeleteEventCallback
            // without transferring ownership.
            global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback? __arg1 = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback> (native_p1, JniHandleOwnership.DoNotTransfer)!;
            // The managed result becomes a fresh local reference owned by the JNI caller.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DeleteUnsupportMfiService1Card (__arg0, __arg1));
            return __ret;
        }

        /// <summary>
        /// DeleteUnsupportMfiService1Card（Java <c>deleteUnsupportMfiService1Card(java.lang.String,com.torvaria.mfc.mfi.IUnsupportMfiService1CardDeleteEventCallback)</c> への P/Invoke）。
        /// </summary>
        public unsafe global::Com.Torvaria.Mfc.FelicaResultInfo DeleteUnsupportMfiService1Card (string? p0, global::Com.Torvaria.Mfc.Mfi.IUnsupportMfiService1CardDeleteEventCallback? p1)
        {
            if (id_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ == IntPtr.Zero) {
                // The descriptor takes a String and the delete callback interface, and returns
                // FelicaResultInfo. The ID is resolved once.
                id_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_ = JNIEnv.GetMethodID (class_ref, "deleteUnsupportMfiService1Card", "(Ljava/lang/String;Lcom/torvaria/mfc/mfi/IUnsupportMfiService1CardDeleteEventCallback;)Lcom/torvaria/mfc/FelicaResultInfo;");
            }
            // Only p0 gets a temporary Java string, and it is released after the call.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            // There are two stack slots, in descriptor order: the string first, then the callback.
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_p0);
            // The callback is passed by its peer Handle, or as a JNI null when p1 is null.
            __args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // The result is wrapped before native_p0 is deleted, so Java never sees a released
                // string during the call.
                global::Com.Torvaria.Mfc.FelicaResultInfo __result = global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (JNIEnv.CallObjectMethod (Handle, id_deleteUnsupportMfiService1Card_Ljava_lang_String_Lcom_torvaria_mfc_mfi_IUnsupportMfiService1CardDeleteEventCallback_, __args), JniHandleOwnership.TransferLocalRef)!;
            // Without this delete, every call would leave one local reference behind.
            JNIEnv.DeleteLocalRef (native_p0);
            return __result;
        }
    }
}
