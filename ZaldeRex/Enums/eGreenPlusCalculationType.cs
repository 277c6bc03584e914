/*
 * Names three calculation modes, numbered 0 to 2, for settings.
 */
namespace ZaldeRex.Enums {
    public enum eGreenPlusCalculationType {
        basic = 0,
        jump = 1,
        bounds = 2,
    }
}
