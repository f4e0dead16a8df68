/*
 * Decodes the view_achievement_rewarded_time reply: two lists of achievement_reward_time, each
 * with an unsigned 16-bit count, then the sid. The two lists are read by identical loops one after
 * the other. The second count begins right after the last element of the first list.
 */
using System.IO;

/*
  查看成就领奖时间
 */
public class toc_player_view_achievement_rewarded_time :toc_base  {
	
	/*成就的领奖时间*/
	public achievement_reward_time[] list;
	
	/*达到等级成就时间*/
	public achievement_reward_time[] finish_time_list;
				 
	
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
            return "view_achievement_rewarded_time";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_view_achievement_rewarded_time";
        }
    }

    public override int Id
    {
        get
        {
            return 131308;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		    
		    // Each entry is two Int32 values, or 8 bytes, so a list of 4 takes 2 + 32 bytes.
		    int list_len = (int)br.ReadUInt16();
		    achievement_reward_time[] list = new achievement_reward_time[list_len];
		    for (int list_idx = 0; list_idx < list_len; list_idx ++)
		    {
		        var list__v = new achievement_reward_time();  
		list__v.achievement_id = br.ReadInt32();
list__v.rewarded_time = br.ReadInt32();


		        list[list_idx] = list__v;
		    }
		    this.list = list;
		
		}
		{
		    
		    // finish_time_list uses the same element type, so its two values also go into
		    // achievement_id and rewarded_time.
		    int finish_time_list_len = (int)br.ReadUInt16();
		    achievement_reward_time[] finish_time_list = new achievement_reward_time[finish_time_list_len];
		    for (int finish_time_list_idx = 0; finish_time_list_idx < finish_time_list_len; finish_time_list_idx ++)
		    {
		        var finish_time_list__v = new achievement_reward_time();  
		finish_time_list__v.achievement_id = br.ReadInt32();
finish_time_list__v.rewarded_time = br.ReadInt32();


		        finish_time_list[finish_time_list_idx] = finish_time_list__v;
		    }
		    this.finish_time_list = finish_time_list;
		
		}

		
        this.sid = br.ReadUInt32();
    }

}
