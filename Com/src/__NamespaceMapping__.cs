using System;

delegate nint _JniMarshal_PPIII_L (nint jnienv, nint klass, int p0, int p1, int p2);
delegate nint _JniMarshal_PPII_L (nint jnienv, nint klass, int p0, int p1);
delegate void _JniMarshal_PPII_V (nint jnienv, nint klass, int p0, int p1);
/// <summary>
/// Shape of Binder onTransact: an int code, two Parcel references and int flags, returning a bool.
/// </summary>
delegate bool _JniMarshal_PPILLI_Z (nint jnienv, nint klass, int p0, nint p1, nint p2, int p3);
delegate nint _JniMarshal_PPILL_L (nint jnienv, nint klass, int p0, nint p1, nint p2);
delegate void _JniMarshal_PPILL_V (nint jnienv, nint klass, int p0, nint p1, nint p2);
delegate nint _JniMarshal_PPIL_L (nint jnienv, nint klass, int p0, nint p1);
delegate void _JniMarshal_PPIL_V (nint jnienv, nint klass, int p0, nint p1);
delegate int _JniMarshal_PPI_I (nint jnienv, nint klass, int p0);
delegate nint _JniMarshal_PPI_L (nint jnienv, nint klass, int p0);
delegate void _JniMarshal_PPI_V (nint jnienv, nint klass, int p0);
/// <summary>
/// J marks a Java long, passed as a 64-bit long.
/// </summary>
delegate void _JniMarshal_PPJ_V (nint jnienv, nint klass, long p0);
delegate nint _JniMarshal_PPLII_L (nint jnienv, nint klass, nint p0, int p1, int p2);
delegate void _JniMarshal_PPLI_V (nint jnienv, nint klass, nint p0, int p1);
delegate nint _JniMarshal_PPLLIL_L (nint jnienv, nint klass, nint p0, nint p1, int p2, nint p3);
delegate void _JniMarshal_PPLLIL_V (nint jnienv, nint klass, nint p0, nint p1, int p2, nint p3);
delegate nint _JniMarshal_PPLLLL_L (nint jnienv, nint klass, nint p0, nint p1, nint p2, nint p3);
delegate nint _JniMarshal_PPLLL_L (nint jnienv, nint klass, nint p0, nint p1, nint p2);
delegate void _JniMarshal_PPLLL_V (nint jnienv, nint klass, nint p0, nint p1, nint p2);
/// <summary>
/// Z marks a Java boolean, carried as a C# bool.
/// </summary>
delegate nint _JniMarshal_PPLLZIIL_L (nint jnienv, nint klass, nint p0, nint p1, bool p2, int p3, int p4, nint p5);
delegate void _JniMarshal_PPLLZIIL_V (nint jnienv, nint klass, nint p0, nint p1, bool p2, int p3, int p4, nint p5);
delegate nint _JniMarshal_PPLLZIL_L (nint jnienv, nint klass, nint p0, nint p1, bool p2, int p3, nint p4);
delegate void _JniMarshal_PPLLZIL_V (nint jnienv, nint klass, nint p0, nint p1, bool p2, int p3, nint p4);
delegate nint _JniMarshal_PPLLZZIL_L (nint jnienv, nint klass, nint p0, nint p1, bool p2, bool p3, int p4, nint p5);
delegate void _JniMarshal_PPLLZZIL_V (nint jnienv, nint klass, nint p0, nint p1, bool p2, bool p3, int p4, nint p5);
delegate int _JniMarshal_PPLL_I (nint jnienv, nint klass, nint p0, nint p1);
delegate nint _JniMarshal_PPLL_L (nint jnienv, nint klass, nint p0, nint p1);
delegate void _JniMarshal_PPLL_V (nint jnienv, nint klass, nint p0, nint p1);
delegate void _JniMarshal_PPLZ_V (nint jnienv, nint klass, nint p0, bool p1);
delegate int _JniMarshal_PPL_I (nint jnienv, nint klass, nint p0);
delegate nint _JniMarshal_PPL_L (nint jnienv, nint klass, nint p0);
delegate void _JniMarshal_PPL_V (nint jnienv, nint klass, nint p0);
delegate bool _JniMarshal_PPL_Z (nint jnienv, nint klass, nint p0);
delegate nint _JniMarshal_PPZL_L (nint jnienv, nint klass, bool p0, nint p1);
delegate void _JniMarshal_PPZL_V (nint jnienv, nint klass, bool p0, nint p1);
delegate void _JniMarshal_PPZ_V (nint jnienv, nint klass, bool p0);
/// <summary>
/// B is a Java byte, which is signed, hence sbyte.
/// </summary>
delegate sbyte _JniMarshal_PP_B (nint jnienv, nint klass);
delegate int _JniMarshal_PP_I (nint jnienv, nint klass);
delegate long _JniMarshal_PP_J (nint jnienv, nint klass);
/// <summary>
/// Returning an object means returning a JNI reference as nint, as n_AsBinder does.
/// </summary>
delegate nint _JniMarshal_PP_L (nint jnienv, nint klass);
/// <summary>
/// No parameters and no result, the shape used for onSuccess.
/// </summary>
delegate void _JniMarshal_PP_V (nint jnienv, nint klass);
delegate bool _JniMarshal_PP_Z (nint jnienv, nint klass);
