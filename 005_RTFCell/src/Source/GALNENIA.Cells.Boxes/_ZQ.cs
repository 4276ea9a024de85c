namespace GALNENIA.Cells.Boxes
{
    public static class StringKeys
    {
        public static readonly string Key01 = ZR.A(2583);
        public static readonly string Key02 = ZR.A(2602);
        public static readonly string Key03 = ZR.A(2623);
        public static readonly string Key04 = ZR.A(2652);
        public static readonly string Key05 = ZR.A(2681);
        public static readonly string Key06 = ZR.A(2710);
        public static readonly string Key07 = ZR.A(2739);
        public static readonly string Key08 = ZR.A(2768);
        public static readonly string Key09 = ZR.A(2803);
        public static readonly string Key10 = ZR.A(2838);
        public static readonly string Key11 = ZR.A(2857);
        public static readonly string Key12 = ZR.A(2876);
        public static readonly string Key13 = ZR.A(2907);
    }
}
