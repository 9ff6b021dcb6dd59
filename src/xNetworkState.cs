/*
 * States of a request; Idle is 0, the default value.
 */
namespace Velvero {
    public enum xNetworkState {
        Idle = 0,
        Requesting,
        Timeout
    }
}
