/*
 * Message kinds numbered one to six: data, acknowledgement, a three-step connect handshake, and
 * disconnect.
 */
namespace ZENVORIA.Net {
    public enum QNETMsgType {
        MESSAGE = 1,
        MESSAGE_ACK = 2,
        CONNECT_SYN = 3,
        CONNECT_SYNACK = 4,
        CONNECT_ACK = 5,
        DISCONNECT = 6
    }
}
