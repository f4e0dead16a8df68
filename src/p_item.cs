/*
 * Plain data for an owned item: p_item carries counts, two uint times and optional accessory
 * arrays, and each accessory ties a pos and an item_id to its own values.
 */
using 졶;

public class accessory
{
    public int pos;
    public int item_id;
    public int[] accessory_values;
}

public class p_item
{
    public int uid;
    public int item_id;
    public int item_cnt;
    public uint create_time;
    public uint time_limit;
    [NORVINOSerialize("{}", true)]
    public int[] accessory_values;
    public p_chip_data[] chip;
    [NORVINOSerialize("{}", true)]
    public accessory[] accessory_list;
    [NORVINOSerialize(0)]
    public int durability;
    public bool is_arsenal;
}
