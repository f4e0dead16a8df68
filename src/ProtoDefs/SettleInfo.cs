namespace ProtoDefs
{
    /// <summary>
    /// One row of toc_fight_end_settle.info, fields in their wire order.
    /// </summary>
    public class SettleInfo
    {
        public int value1;
        public int value2;
        public float value3;
        public int value4;
        public int value5;
        public int value6;
        public float value7;
        public int value8;
        public float value9;
        public int value10;
        public float value11;
        public int value12;
        public float value13;
        public int value14;
        public float value15;
        public float value16;
        public int value17;
        public int value18;
        public float value19;
        public int value20;
        public int value21;
        public int value22;
        public int value23;
        public int value24;
        public int value25;
        public int value26;
        public int value27;
        public int value28;
        public int value29;
        public int value30;
        public int value31;
        public int value32;
        public int value33;
        public float value34;
        public int value35;
        public int value36;
        public int value37;
        public int value38;
        public int extra1;
        public int extra2;
        public int extra3;
        public int extra4;
        public int extra5;
        public int extra6;
        public int extra7;
        public string extra_text;
    }
}
