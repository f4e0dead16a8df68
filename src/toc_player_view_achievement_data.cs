/*
 * Decodes the view_achievement_data reply into five parts read in a fixed order. They are a list
 * of p_achievement records, two Int32 lists, an Int32 achieve_point, another Int32 list, and
 * finally the sid. Every list is an unsigned 16-bit count followed by its elements, and each is
 * stored on this only after its loop ends. A truncated stream throws partway through, so earlier
 * parts are updated and later ones keep their old values.
 */
using System.IO;

/*
  查看成就结果
 */
public class toc_player_view_achievement_data :toc_base  {
	
	/*成就数据*/
	public p_achievement[] achieve_list;
	
	/*已獲取的成就稱號列表*/
	public int[] achieve_chenghao_list;
	
	/*已經獲取的成就頭像列表*/
	public int[] achieve_head_icon_list;
	
	/*成就总积分点*/
	public int achieve_point = 0;
	
	/*已领奖的等级*/
	public int[] level_rewarded;
				 
	
    public override string Typ
    {
        get
        {
            return "player";
        }
    }

    public override string Key
    {
        get
        {
            return "view_achievement_data";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_view_achievement_data";
        }
    }

    public override int Id
    {
        get
        {
            return 131307;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		    
		    // Each p_achievement is three Int32 values, or 12 bytes, so 5 records take 2 + 60
		    // bytes.
		    int achieve_list_len = (int)br.ReadUInt16();
		    p_achievement[] achieve_list = new p_achievement[achieve_list_len];
		    for (int achieve_list_idx = 0; achieve_list_idx < achieve_list_len; achieve_list_idx ++)
		    {
		        var achieve_list__v = new p_achievement();  
		achieve_list__v.id = br.ReadInt32();
achieve_list__v.val = br.ReadInt32();
achieve_list__v.stat = br.ReadInt32();


		        achieve_list[achieve_list_idx] = achieve_list__v;
		    }
		    this.achieve_list = achieve_list;
		
		}
		{
		    
		    // This is a plain Int32 list. With 3 ids the section is 2 + 12 = 14 bytes.
		    int achieve_chenghao_list_len = (int)br.ReadUInt16();
		    int[] achieve_chenghao_list = new int[achieve_chenghao_list_len];
		    for (int achieve_chenghao_list_idx = 0; achieve_chenghao_list_idx < achieve_chenghao_list_len; achieve_chenghao_list_idx ++)
		    {
		        var achieve_chenghao_list__v = br.ReadInt32();

		        achieve_chenghao_list[achieve_chenghao_list_idx] = achieve_chenghao_list__v;
		    }
		    this.achieve_chenghao_list = achieve_chenghao_list;
		
		}
		{
		    
		    // This list has the same layout as the previous one and starts right after its last
		    // element.
		    int achieve_head_icon_list_len = (int)br.ReadUInt16();
		    int[] achieve_head_icon_list = new int[achieve_head_icon_list_len];
		    for (int achieve_head_icon_list_idx = 0; achieve_head_icon_list_idx < achieve_head_icon_list_len; achieve_head_icon_list_idx ++)
		    {
		        var achieve_head_icon_list__v = br.ReadInt32();

		        achieve_head_icon_list[achieve_head_icon_list_idx] = achieve_head_icon_list__v;
		    }
		    this.achieve_head_icon_list = achieve_head_icon_list;
		
		}
		{
		// achieve_point sits between the head icon list and level_rewarded. Moving this read would
		// misalign both lists.
		this.achieve_point = br.ReadInt32();
		}
		{
		    
		    // This is the last list before the sid. A zero count gives an empty array rather than
		    // null.
		    int level_rewarded_len = (int)br.ReadUInt16();
		    int[] level_rewarded = new int[level_rewarded_len];
		    for (int level_rewarded_idx = 0; level_rewarded_idx < level_rewarded_len; level_rewarded_idx ++)
		    {
		        var level_rewarded__v = br.ReadInt32();

		        level_rewarded[level_rewarded_idx] = level_rewarded__v;
		    }
		    this.level_rewarded = level_rewarded;
		
		}

		
        this.sid = br.ReadUInt32();
    }

}
