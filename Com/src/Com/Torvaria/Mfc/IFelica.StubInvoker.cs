/*
 * Lets managed code call an IFelica$Stub object that lives in Java: StubInvoker fills in each
 * abstract member of Stub by invoking the Java method of the same name through its own _members
 * table. Each member packs its arguments into a stackalloc'd JniArgumentValue array, calls
 * InvokeAbstractObjectMethod with a "name.signature" id, and wraps the returned local reference
 * with TransferLocalRef. Arrays and strings are first created as Java objects and released in a
 * finally block, and arrays are also copied back into the caller's managed array. Object arguments
 * are kept alive with GC.KeepAlive until the call ends.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Torvaria.Mfc
{
    public partial interface IFelica
    {
        /// <summary>
        /// Registered against the same Java type as Stub, so a Java IFelica$Stub reference with no
        /// managed subclass behind it can be wrapped as this concrete class.
        /// </summary>
        [global::Android.Runtime.Register ("com/torvaria/mfc/IFelica$Stub", DoNotGenerateAcw = true)]
        internal class StubInvoker : global::Com.Torvaria.Mfc.IFelica.Stub {
            /// <summary>
            /// A separate table keyed on typeof(StubInvoker). Every method id below is resolved
            /// through it rather than through the table in Stub.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/torvaria/mfc/IFelica$Stub", typeof (StubInvoker));

            /// <summary>
            /// Wraps an existing Java handle; transfer decides whether this wrapper owns it.
            /// </summary>
            public StubInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

            /// <summary>
            /// Returns the table for StubInvoker, so lookups made by the base class see this type.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Only ThresholdType is replaced. ThresholdClass is inherited from Stub and still
            /// reports the IFelica$Stub class.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            [Register ("activateFelica", "([Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetActivateFelica_arrayLjava_lang_String_Lcom_torvaria_mfc_IFelicaEventListener_Handler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo ActivateFelica (string[] p0, global::Com.Torvaria.Mfc.IFelicaEventListener p1)
            {
                // Creates the Java String array before the try, so the finally only runs once
                // native_p0 exists.
                IntPtr native_p0 = JNIEnv.NewArray (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                    __args [0] = new JniArgumentValue (native_p0);
                    // A null listener goes out as a zero handle. A non-null one must be a
                    // Java.Lang.Object for the cast to succeed.
                    __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                    // Calls activateFelica on the Java object; the id must match the Java
                    // signature exactly, or the lookup fails.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("activateFelica.([Ljava/lang/String;Lcom/torvaria/mfc/IFelicaEventListener;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
                    // TransferLocalRef makes the wrapper take over the returned local reference.
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Copies native_p0 back into p0 so the caller sees any change Java made, then
                    // frees the local array reference. Both steps are skipped for a null p0.
                    if (p0 != null) {
                        JNIEnv.CopyArray (native_p0, p0);
                        JNIEnv.DeleteLocalRef (native_p0);
                    }
                    // Keeps p0 and p1 reachable until the Java call returns, since only their
                    // handles are in __args.
                    global::System.GC.KeepAlive (p0);
                    global::System.GC.KeepAlive (p1);
                }
            }

            [Register ("cancelOffline", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCancelOfflineHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo CancelOffline ()
            {
                // No arguments, so null replaces the argument pointer and there is nothing to
                // release afterwards.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("cancelOffline.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("checkOnlineAccess", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCheckOnlineAccessHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo CheckOnlineAccess ()
            {
                // Same no-argument pattern as CancelOffline, bound to checkOnlineAccess.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("checkOnlineAccess.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("close", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetCloseHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Close ()
            {
                // Same no-argument pattern, bound to the Java close.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("close.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("executeFelicaCommand", "([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetExecuteFelicaCommand_arrayBIIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray ExecuteFelicaCommand (byte[] p0, int p1, int p2)
            {
                // The byte array goes out as a new Java byte[] and comes back into p0 in the
                // finally, so a caller that passes a buffer sees the bytes Java left in it.
                IntPtr native_p0 = JNIEnv.NewArray (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    // native_p0 takes the first slot and the two ints follow, matching "([BII)".
                    __args [0] = new JniArgumentValue (native_p0);
                    __args [1] = new JniArgumentValue (p1);
                    __args [2] = new JniArgumentValue (p2);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("executeFelicaCommand.([BII)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    if (p0 != null) {
                        // The copy back into p0 happens before the local reference is deleted;
                        // reversing the order would read from a freed reference.
                        JNIEnv.CopyArray (native_p0, p0);
                        JNIEnv.DeleteLocalRef (native_p0);
                    }
                    global::System.GC.KeepAlive (p0);
                }
            }

            [Register ("getBlockCountInformation", "([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;", "GetGetBlockCountInformation_arrayIIIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray GetBlockCountInformation (int[] p0, int p1, int p2)
            {
                // Same round trip as ExecuteFelicaCommand, with a Java int array.
                IntPtr native_p0 = JNIEnv.NewArray (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    __args [0] = new JniArgumentValue (native_p0);
                    __args [1] = new JniArgumentValue (p1);
                    __args [2] = new JniArgumentValue (p2);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getBlockCountInformation.([III)Lcom/torvaria/mfc/FelicaResultInfoBlockCountInformationArray;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBlockCountInformationArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    if (p0 != null) {
                        // Writes the Java ints back into p0, then frees native_p0.
                        JNIEnv.CopyArray (native_p0, p0);
                        JNIEnv.DeleteLocalRef (native_p0);
                    }
                    global::System.GC.KeepAlive (p0);
                }
            }

            [Register ("getContainerId", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerId_IIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerId (int p0, int p1)
            {
                // Only ints are passed, so there is no try/finally: the stack memory goes away on
                // return and nothing else needs releasing.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (p1);
                // The result comes from getContainerId and is wrapped with TransferLocalRef like
                // every other return in this class.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getContainerId.(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("getContainerIssueInformation", "(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetContainerIssueInformation_IIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray GetContainerIssueInformation (int p0, int p1)
            {
                // Two ints, the same pattern as GetContainerId.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (p1);
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getContainerIssueInformation.(II)Lcom/torvaria/mfc/FelicaResultInfoByteArray;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("getKeyVersion", "(III)Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetKeyVersion_IIIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt GetKeyVersion (int p0, int p1, int p2)
            {
                // Three ints for getKeyVersion, with no cleanup needed.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (p1);
                __args [2] = new JniArgumentValue (p2);
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getKeyVersion.(III)Lcom/torvaria/mfc/FelicaResultInfoInt;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("getKeyVersionV2", "([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;", "GetGetKeyVersionV2_arrayIIIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray GetKeyVersionV2 (int[] p0, int p1, int p2)
            {
                // The int array makes a round trip as in GetBlockCountInformation; the ints after
                // it go by value.
                IntPtr native_p0 = JNIEnv.NewArray (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    __args [0] = new JniArgumentValue (native_p0);
                    __args [1] = new JniArgumentValue (p1);
                    __args [2] = new JniArgumentValue (p2);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getKeyVersionV2.([III)Lcom/torvaria/mfc/FelicaResultInfoKeyInformationArray;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoKeyInformationArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    if (p0 != null) {
                        // Copies back into p0, then frees the Java array reference.
                        JNIEnv.CopyArray (native_p0, p0);
                        JNIEnv.DeleteLocalRef (native_p0);
                    }
                    global::System.GC.KeepAlive (p0);
                }
            }

            [Register ("getNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetNodeInformation_IIIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation GetNodeInformation (int p0, int p1, int p2)
            {
                // Three ints for getNodeInformation.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (p1);
                __args [2] = new JniArgumentValue (p2);
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getNodeInformation.(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("getPrivacyNodeInformation", "(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", "GetGetPrivacyNodeInformation_IIIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation GetPrivacyNodeInformation (int p0, int p1, int p2)
            {
                // Three ints for getPrivacyNodeInformation, the same layout as GetNodeInformation.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (p1);
                __args [2] = new JniArgumentValue (p2);
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoNodeInformation> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getPrivacyNodeInformation.(III)Lcom/torvaria/mfc/FelicaResultInfoNodeInformation;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("getSystemCodeList", "(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;", "GetGetSystemCodeList_IIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoIntArray GetSystemCodeList (int p0, int p1)
            {
                // Two ints for getSystemCodeList.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (p1);
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoIntArray> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getSystemCodeList.(II)Lcom/torvaria/mfc/FelicaResultInfoIntArray;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("inactivateFelica", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetInactivateFelicaHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo InactivateFelica ()
            {
                // A no-argument call to inactivateFelica.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("inactivateFelica.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("open", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetOpenHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Open ()
            {
                // A no-argument call to open.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("open.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("push", "(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetPush_Lcom_torvaria_mfc_PushSegmentParcelableWrapper_Handler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Push (global::Com.Torvaria.Mfc.PushSegmentParcelableWrapper p0)
            {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // p0.Handle is read without a cast, unlike the listener in ActivateFelica,
                    // because the parameter type exposes Handle directly. A null p0 is sent as
                    // Java null.
                    __args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("push.(Lcom/torvaria/mfc/PushSegmentParcelableWrapper;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Holds p0 until Java returns, since only its handle was passed.
                    global::System.GC.KeepAlive (p0);
                }
            }

            [Register ("read", "(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;", "GetRead_Lcom_torvaria_mfc_BlockList_IIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoDataArray Read (global::Com.Torvaria.Mfc.BlockList p0, int p1, int p2)
            {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    // The BlockList handle goes first, then the two ints, matching
                    // "(Lcom/.../BlockList;II)".
                    __args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
                    __args [1] = new JniArgumentValue (p1);
                    __args [2] = new JniArgumentValue (p2);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("read.(Lcom/torvaria/mfc/BlockList;II)Lcom/torvaria/mfc/FelicaResultInfoDataArray;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoDataArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Keeps the BlockList alive until the Java call completes.
                    global::System.GC.KeepAlive (p0);
                }
            }

            [Register ("reset", "()Lcom/torvaria/mfc/FelicaResultInfo;", "GetResetHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Reset ()
            {
                // A no-argument call to reset.
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("reset.()Lcom/torvaria/mfc/FelicaResultInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("select", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelect_IHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Select (int p0)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A single int for select.
                __args [0] = new JniArgumentValue (p0);
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("select.(I)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("selectWithCid", "(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithCid_ILjava_lang_String_Handler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SelectWithCid (int p0, string p1)
            {
                // NewString creates a Java String from p1; the finally deletes that local
                // reference whether or not the call succeeds.
                IntPtr native_p1 = JNIEnv.NewString (p1);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                    __args [0] = new JniArgumentValue (p0);
                    __args [1] = new JniArgumentValue (native_p1);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("selectWithCid.(ILjava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // The string is a fresh local reference owned by this method, so it is always
                    // deleted here.
                    JNIEnv.DeleteLocalRef (native_p1);
                }
            }

            [Register ("selectWithTarget", "(II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSelectWithTarget_IIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SelectWithTarget (int p0, int p1)
            {
                // Two ints for selectWithTarget.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (p1);
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("selectWithTarget.(II)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("setNodeCodeSize", "(III)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetNodeCodeSize_IIIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetNodeCodeSize (int p0, int p1, int p2)
            {
                // Three ints for setNodeCodeSize.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (p1);
                __args [2] = new JniArgumentValue (p2);
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("setNodeCodeSize.(III)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("setPrivacy", "([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPrivacy_arrayLcom_torvaria_mfc_PrivacySettingData_IIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetPrivacy (global::Com.Torvaria.Mfc.PrivacySettingData[] p0, int p1, int p2)
            {
                // NewArray builds a Java array of PrivacySettingData handles, and the finally
                // copies its elements back into p0.
                IntPtr native_p0 = JNIEnv.NewArray (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    __args [0] = new JniArgumentValue (native_p0);
                    __args [1] = new JniArgumentValue (p1);
                    __args [2] = new JniArgumentValue (p2);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("setPrivacy.([Lcom/torvaria/mfc/PrivacySettingData;II)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    if (p0 != null) {
                        // Copies the Java elements back into p0 before releasing the array
                        // reference.
                        JNIEnv.CopyArray (native_p0, p0);
                        JNIEnv.DeleteLocalRef (native_p0);
                    }
                    global::System.GC.KeepAlive (p0);
                }
            }

            [Register ("setPushNotificationListener", "(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetPushNotificationListener_Lcom_torvaria_mfc_IFelicaPushAppNotificationListener_Ljava_lang_String_Handler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetPushNotificationListener (global::Com.Torvaria.Mfc.IFelicaPushAppNotificationListener p0, string p1)
            {
                // The String is created before the try so that the finally can always delete it.
                IntPtr native_p1 = JNIEnv.NewString (p1);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                    // A null listener becomes Java null; a non-null one must be a Java.Lang.Object
                    // for the cast to work.
                    __args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                    __args [1] = new JniArgumentValue (native_p1);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("setPushNotificationListener.(Lcom/torvaria/mfc/IFelicaPushAppNotificationListener;Ljava/lang/String;)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Deletes the String reference and keeps the listener reachable; these are the
                    // two cleanups this call needs.
                    JNIEnv.DeleteLocalRef (native_p1);
                    global::System.GC.KeepAlive (p0);
                }
            }

            [Register ("setSelectTimeout", "(I)Lcom/torvaria/mfc/FelicaResultInfo;", "GetSetSelectTimeout_IHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo SetSelectTimeout (int p0)
            {
                // A single int for setSelectTimeout.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod ("setSelectTimeout.(I)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register ("write", "(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;", "GetWrite_Lcom_torvaria_mfc_BlockDataList_IIHandler")]
            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfo Write (global::Com.Torvaria.Mfc.BlockDataList p0, int p1, int p2)
            {
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                    // The BlockDataList handle goes first, then the two ints, matching the Java
                    // signature.
                    __args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
                    __args [1] = new JniArgumentValue (p1);
                    __args [2] = new JniArgumentValue (p2);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("write.(Lcom/torvaria/mfc/BlockDataList;II)Lcom/torvaria/mfc/FelicaResultInfo;", this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Keeps the BlockDataList alive until Java returns.
                    global::System.GC.KeepAlive (p0);
                }
            }

            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray ICCode {
                [Register ("getICCode", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetICCodeHandler")]
                get {
                    // The getter calls getICCode with no arguments and wraps the returned
                    // reference.
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getICCode.()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoByteArray IDm {
                [Register ("getIDm", "()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", "GetGetIDmHandler")]
                get {
                    // Same pattern as ICCode, bound to getIDm.
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoByteArray> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getIDm.()Lcom/torvaria/mfc/FelicaResultInfoByteArray;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt Interface {
                [Register ("getInterface", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetInterfaceHandler")]
                get {
                    // Calls getInterface on the Java object.
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getInterface.()Lcom/torvaria/mfc/FelicaResultInfoInt;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoBoolean RFSState {
                [Register ("getRFSState", "()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", "GetGetRFSStateHandler")]
                get {
                    // Calls getRFSState and wraps the FelicaResultInfoBoolean that Java returns.
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoBoolean> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getRFSState.()Lcom/torvaria/mfc/FelicaResultInfoBoolean;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt SelectTimeout {
                [Register ("getSelectTimeout", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSelectTimeoutHandler")]
                get {
                    // Calls getSelectTimeout on the Java object.
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getSelectTimeout.()Lcom/torvaria/mfc/FelicaResultInfoInt;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public override unsafe global::Com.Torvaria.Mfc.FelicaResultInfoInt SystemCode {
                [Register ("getSystemCode", "()Lcom/torvaria/mfc/FelicaResultInfoInt;", "GetGetSystemCodeHandler")]
                get {
                    // Calls getSystemCode on the Java object.
                    return global::Java.Lang.Object.GetObject<global::Com.Torvaria.Mfc.FelicaResultInfoInt> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getSystemCode.()Lcom/torvaria/mfc/FelicaResultInfoInt;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
        }
    }
}
