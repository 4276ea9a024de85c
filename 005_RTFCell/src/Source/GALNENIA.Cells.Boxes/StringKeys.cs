/*
 * Exposes thirteen public read-only strings, numbered Key01 to Key13. Each is fetched through
 * StringTable.Get once, when the type is initialized, and then reused, so callers read fixed
 * values. Nothing here shows how each value is used; search the call sites before changing one.
 */
using A;

namespace GALNENIA.Cells.Boxes
{
    public static class StringKeys
    {
        public static readonly string Key01 = StringTable.Get(2583);
        public static readonly string Key02 = StringTable.Get(2602);
        public static readonly string Key03 = StringTable.Get(2623);
        public static readonly string Key04 = StringTable.Get(2652);
        public static readonly string Key05 = StringTable.Get(2681);
        public static readonly string Key06 = StringTable.Get(2710);
        public static readonly string Key07 = StringTable.Get(2739);
        public static readonly string Key08 = StringTable.Get(2768);
        public static readonly string Key09 = StringTable.Get(2803);
        public static readonly string Key10 = StringTable.Get(2838);
        public static readonly string Key11 = StringTable.Get(2857);
        public static readonly string Key12 = StringTable.Get(2876);
        public static readonly string Key13 = StringTable.Get(2907);
    }
}
