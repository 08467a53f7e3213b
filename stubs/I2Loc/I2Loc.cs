// Stand-in for the I2 Localization asset: src only imports the namespace I2.Loc (all text goes through
// the framework's localization), so the namespace only has to exist; a namespace needs a type to exist.
namespace I2.Loc
{
    public static class I2LocNamespace { }
}
