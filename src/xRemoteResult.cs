using System;

namespace Velvero {
    // Base of the server's reply rows.
    [Serializable]
    public class xRemoteResult {
    }
}
