/*
 * Decodes the view_ranks reply. Load reads a 16-bit counted list of the nested rank_info type,
 * then the sid.
 */
using System.IO;

/*
  查看排行榜结果
 */
public class toc_player_view_ranks :toc_base  {
/// <summary>
/// This type is nested in the message class, so outside code names it
/// toc_player_view_ranks.rank_info.
/// </summary>
public	class rank_info {		
		public rank_info()
		{

		}
		    public string name;
    public int rank = 0;
    public int val = 0;
    public int ext = 0;
	}
	/*排名表*/
	public rank_info[] ranks;
				 
	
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
            return "view_ranks";
        }
    }

    public override string Name
    {
        get
        {
            return "toc_player_view_ranks";
        }
    }

    public override int Id
    {
        get
        {
            return 131309;
        }
    }

    public override void Load(BinaryReader br)
    {		
        {
		    
		    int ranks_len = (int)br.ReadUInt16();
		    rank_info[] ranks = new rank_info[ranks_len];
		    for (int ranks_idx = 0; ranks_idx < ranks_len; ranks_idx ++)
		    {
		        var ranks__v = new rank_info();  
		// Each entry starts with a string followed by three Int32 values, so its size depends on
		// the length of the name.
		ranks__v.name = LoadString(br);
ranks__v.rank = br.ReadInt32();
ranks__v.val = br.ReadInt32();
ranks__v.ext = br.ReadInt32();


		        ranks[ranks_idx] = ranks__v;
		    }
		    // ranks is replaced only after every entry has been read.
		    this.ranks = ranks;
		
		}

		
        this.sid = br.ReadUInt32();
    }

}
