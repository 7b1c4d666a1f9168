/*
 * Enumerates the selectable skins; Default is the first member, so an unset SkinType value equals
 * Default.
 */
namespace StreamCatcher.Config
{
    public enum SkinType
    {
        Default,
        Office2007Black,
        Office2007Blue,
        Office2007Silver,
        Black,
        Blue,
        Caramel,
        MoneyTwins,
        Lilian,
        TheAsphaltWorld,
        iMaginary,
        Coffee,
        LiquidSky,
        LondonLiquidSky,
        GlassOceans,
        Stardust
    }
}
