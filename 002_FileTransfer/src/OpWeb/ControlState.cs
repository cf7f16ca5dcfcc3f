/*
 * Three explicit states; csCheck is 0x30, so values run 48, 49, 50.
 */
namespace OpWeb {
    public enum ControlState {
        csAllow = 50,
        csBlock = 49,
        csCheck = 0x30
    }
}
