/*
 * Maps each m010 dialog line name to a uint identifier through public static fields of a static
 * class, read directly by name elsewhere. Names combine the m010 prefix, a three-digit sequence
 * and a trailing word. The sequence climbs with declaration order from 010 to 540 with uneven
 * gaps, including a run from 400 through 405 in steps of one and a jump from 480 to 510. The class
 * has no methods, so there is no lookup, range check or fallback, and using a name that is not
 * declared fails to compile.
 */
namespace BattleTech
{
    /// <summary>
    /// A static class cannot be instantiated or inherited. Its field initializers run once, at or
    /// before the first access to any of its fields.
    /// </summary>
    public static class AudioSwitchIds_dialog_lines_m010
    {
        /// <summary>
        /// Because these are fields rather than constants, a caller reading m010_010_raju gets
        /// whatever the field holds at that moment. Reads and writes of a uint are atomic in C#,
        /// but nothing here orders a write against other readers.
        /// </summary>
        public static uint m010_010_raju = 3255085586u;
        public static uint m010_020_guard = 4278172632u;
        public static uint m010_030_raju = 730261656u;
        public static uint m010_040_kamea = 120731626u;
        public static uint m010_045_raju = 2792458136u;
        public static uint m010_050_guard = 3932488009u;
        public static uint m010_055_raju = 1016768789u;
        public static uint m010_060_kamea = 2449494840u;
        public static uint m010_065_kamea = 2336397045u;
        public static uint m010_070_guard = 2282555899u;
        public static uint m010_075_raju = 12193523u;
        public static uint m010_080_raju = 3408660235u;
        public static uint m010_090_kamea = 3403512257u;
        public static uint m010_095_com = 1550913816u;
        public static uint m010_100_raju = 1252079624u;
        public static uint m010_110_kamea = 715176860u;
        public static uint m010_130_raju = 3154856915u;
        public static uint m010_140_alexander = 3323585066u;
        public static uint m010_150_kamea = 526668296u;
        public static uint m010_160_alexander = 3124808416u;
        public static uint m010_170_raju = 715433039u;
        public static uint m010_180_alexander = 2877727790u;
        public static uint m010_185_kamea = 3120077218u;
        public static uint m010_190_alexander = 2335409561u;
        public static uint m010_200_kamea = 1238974304u;
        public static uint m010_210_alexander = 2288297362u;
        public static uint m010_220_raju = 1681103399u;
        public static uint m010_230_raju = 1296914054u;
        public static uint m010_240_raju = 2320891617u;
        public static uint m010_245_raju = 2810793090u;
        public static uint m010_247_raju = 1140112272u;
        public static uint m010_250_kamea = 4192286063u;
        public static uint m010_254_kamea = 658471971u;
        public static uint m010_256_kamea = 991875581u;
        /// <summary>
        /// allychatter appears at 260 and 270 with different values. Sharing a trailing word gives
        /// two fields no link in this code.
        /// </summary>
        public static uint m010_260_allychatter = 711983024u;
        public static uint m010_265_victoria = 2370264907u;
        public static uint m010_270_allychatter = 3279453535u;
        public static uint m010_275_kamea = 2474644524u;
        public static uint m010_280_com = 1927125764u;
        public static uint m010_290_santiago = 3535078382u;
        public static uint m010_300_santiago = 336754292u;
        public static uint m010_305_kamea = 1515341628u;
        public static uint m010_308_haust = 3783189465u;
        public static uint m010_310_darius = 3789857161u;
        public static uint m010_315_kamea = 2845483563u;
        public static uint m010_320_raju = 1391057648u;
        public static uint m010_325_raju = 435121751u;
        public static uint m010_330_darius = 2914183559u;
        public static uint m010_335_raju = 1143598386u;
        public static uint m010_340_darius = 315862716u;
        public static uint m010_350_kamea = 1066781890u;
        public static uint m010_360_raju = 3920312508u;
        public static uint m010_370_victoria = 2493477842u;
        public static uint m010_380_raju = 1072785058u;
        public static uint m010_385_victoria = 2286558230u;
        public static uint m010_390_kamea = 191449422u;
        public static uint m010_400_victoria = 2654293220u;
        /// <summary>
        /// The 400 to 405 run steps by one instead of five or ten. The code attaches no meaning to
        /// step size, so treat the number purely as part of the field name.
        /// </summary>
        public static uint m010_401_kamea = 2456101619u;
        public static uint m010_402_raju = 2009628225u;
        public static uint m010_403_victoria = 1232990709u;
        public static uint m010_404_kamea = 300163742u;
        public static uint m010_405_victoria = 1901079439u;
        public static uint m010_410_raju = 4255531638u;
        public static uint m010_420_kamea = 235425456u;
        public static uint m010_430_kamea = 2212095963u;
        public static uint m010_440_raju = 100076763u;
        public static uint m010_450_kamea = 1615316785u;
        public static uint m010_460_darius = 2543615623u;
        public static uint m010_470_kamea = 814964799u;
        public static uint m010_480_com = 318350722u;
        /// <summary>
        /// After 480 the sequence resumes at 510. Declaration order matches numeric order
        /// throughout, which makes a new field easy to place, but the compiler does not require it.
        /// </summary>
        public static uint m010_510_alexander = 1185301213u;
        public static uint m010_520_kamea = 1186430829u;
        public static uint m010_530_alexander = 3980709371u;
        public static uint m010_540_kamea = 1268330127u;
    }
}
