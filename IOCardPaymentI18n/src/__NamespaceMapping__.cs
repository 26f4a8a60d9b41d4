using System;

// Marshal delegates of this binding's Java-to-managed connectors (n_GetName, n_GetAdaptedDisplay).
delegate nint _JniMarshal_PP_L (nint jnienv, nint klass);
delegate nint _JniMarshal_PPLL_L (nint jnienv, nint klass, nint p0, nint p1);
