/*
 * Defines the binary message classes for the "player" group. Classes deriving from toc_base decode
 * an incoming payload from a BinaryReader in Load, and classes deriving from tos_base encode an
 * outgoing payload to a BinaryWriter in Save. Each class reports its group, Key, Name and numeric
 * Id through overridden properties, and a request and its reply share the same Key and Id, as the
 * accessory-material and buyback pairs show. Arrays on the wire are a 16-bit unsigned count
 * followed by that many elements, and each payload here ends with the 32-bit sid from the base
 * class. Reads and writes must follow the field order exactly, because the stream carries no field
 * markers.
 */
using System.IO;

/// <summary>
/// Decoded reward summary: three int32 totals, then a jagged weapon-experience array, an item list,
/// a durability list and the trailing sid.
/// </summary>
internal class toc_player_game_reward : toc_base
{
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
			return "game_reward";
		}
	}
	public override string Name
	{
		get
		{
			return "toc_player_game_reward";
		}
	}
	public override int Id
	{
		get
		{
			return 131113;
		}
	}
	public int exp;
	public int coin;
	public int medal;
	public int[][] weapon_exp_reward;
	public ItemInfo[] item_reward;
	public int[] weapon_durability_reduce;
	/// <summary>
	/// For example, a weapon count of 2 followed by row lengths 3 and 1 produces rows of 3 and 1
	/// ints and consumes 2 + (2 + 12) + (2 + 4) = 22 bytes before the item count is read.
	/// </summary>
	public override void Load(BinaryReader br)
	{
		exp = br.ReadInt32();
		coin = br.ReadInt32();
		medal = br.ReadInt32();
		// Each row carries its own 16-bit length, so rows may differ in size; a count of zero
		// yields an empty array rather than leaving the field null.
		int weaponExpRewardCount = (int)br.ReadUInt16();
		int[][] weaponExpReward = new int[weaponExpRewardCount][];
		for (int i = 0; i < weaponExpRewardCount; i++)
		{
			int rowLength = (int)br.ReadUInt16();
			int[] row = new int[rowLength];
			for (int j = 0; j < rowLength; j++)
			{
				row[j] = br.ReadInt32();
			}
			weaponExpReward[i] = row;
		}
		weapon_exp_reward = weaponExpReward;
		int itemRewardCount = (int)br.ReadUInt16();
		ItemInfo[] itemReward = new ItemInfo[itemRewardCount];
		for (int k = 0; k < itemRewardCount; k++)
		{
			// Each ItemInfo takes 12 bytes: two int32 values followed by a single-precision float
			// for day.
			ItemInfo itemInfo = new ItemInfo();
			itemInfo.ID = br.ReadInt32();
			itemInfo.cnt = br.ReadInt32();
			itemInfo.day = br.ReadSingle();
			itemReward[k] = itemInfo;
		}
		item_reward = itemReward;
		int durabilityReduceCount = (int)br.ReadUInt16();
		int[] durabilityReduce = new int[durabilityReduceCount];
		for (int l = 0; l < durabilityReduceCount; l++)
		{
			durabilityReduce[l] = br.ReadInt32();
		}
		weapon_durability_reduce = durabilityReduce;
		// sid is read only after every list, so a miscount in any earlier array shifts it onto the
		// wrong bytes.
		this.sid = br.ReadUInt32();
	}
}
internal class toc_player_default_fight_roles : toc_base
{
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
			return "default_fight_roles";
		}
	}
	public override string Name
	{
		get
		{
			return "toc_player_default_fight_roles";
		}
	}
	public override int Id
	{
		get
		{
			return 131115;
		}
	}
	/// <summary>
	/// Filled by Load from 8-byte records, camp then uid, in wire order.
	/// </summary>
	public toc_player_default_fight_roles.role[] roles;
	[global::졶.NORVINOSerialize(0, false)]
	public int hero_sex;
	/// <summary>
	/// Layout is the counted role array, then hero_sex as an int32, then sid.
	/// </summary>
	public override void Load(BinaryReader br)
	{
		int num = (int)br.ReadUInt16();
		toc_player_default_fight_roles.role[] array = new toc_player_default_fight_roles.role[num];
		for (int i = 0; i < num; i++)
		{
			toc_player_default_fight_roles.role role = new toc_player_default_fight_roles.role();
			role.camp = br.ReadInt32();
			role.uid = br.ReadInt32();
			array[i] = role;
		}
		this.roles = array;
		this.hero_sex = br.ReadInt32();
		this.sid = br.ReadUInt32();
	}
	public class role
	{
		public int camp;
		public int uid;
	}
}
internal class tos_player_verify_crc : tos_base
{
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
			return "verify_crc";
		}
	}
	public override string Name
	{
		get
		{
			return "tos_player_verify_crc";
		}
	}
	public override int Id
	{
		get
		{
			return 131116;
		}
	}
	public tos_player_verify_crc.info[] list;
	/// <summary>
	/// Writes the count, then each path/crc pair, then sid, which is the same count-prefixed layout
	/// the toc classes read.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		tos_player_verify_crc.info[] array = this.list;
		// The checks require a non-null list of at most 32767 entries, a range that fits in the
		// 16-bit count written next.
		tos_base.Assert(array != null, "null value: this.list", null);
		tos_base.Assert(array.Length <= 32767, "this.list length out of range:", new object[]
		{
			array.Length
		});
		bw.Write((ushort)array.Length);
		for (int i = 0; i < array.Length; i++)
		{
			tos_player_verify_crc.info info = array[i];
			tos_base.Assert(info != null, "null value: ary1[idx2]", null);
			// The string encoding comes from tos_base.SaveString; crc follows as a 4-byte unsigned
			// value, so each entry is variable-length.
			tos_base.SaveString(bw, info.path);
			bw.Write(info.crc);
		}
		bw.Write(this.sid);
	}
	public class info
	{
		public string path;
		public uint crc;
	}
}
internal class toc_player_buff_list : toc_base
{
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
			return "buff_list";
		}
	}
	public override string Name
	{
		get
		{
			return "toc_player_buff_list";
		}
	}
	public override int Id
	{
		get
		{
			return 131122;
		}
	}
	/// <summary>
	/// Filled by Load from 8-byte entries, buff_id then time_limit, both int32.
	/// </summary>
	public toc_player_buff_list.buff[] list;
	public override void Load(BinaryReader br)
	{
		int num = (int)br.ReadUInt16();
		toc_player_buff_list.buff[] array = new toc_player_buff_list.buff[num];
		for (int i = 0; i < num; i++)
		{
			toc_player_buff_list.buff buff = new toc_player_buff_list.buff();
			buff.buff_id = br.ReadInt32();
			buff.time_limit = br.ReadInt32();
			array[i] = buff;
		}
		this.list = array;
		this.sid = br.ReadUInt32();
	}
	public class buff
	{
		public int buff_id;
		public int time_limit;
	}
}
/// <summary>
/// Plain data holder with public fields; no read or write code for it appears here.
/// </summary>
public class p_channel_info
{
	public int id;
	public string typ;
	public string subtyp;
	public string name;
	public int player_cnt;
	public int player_max;
}
internal class toc_player_room_list : toc_base
{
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
			return "room_list";
		}
	}
	public override string Name
	{
		get
		{
			return "toc_player_room_list";
		}
	}
	public override int Id
	{
		get
		{
			return 131124;
		}
	}
	public p_room_info[] list;
	/// <summary>
	/// Each room record mixes int32 fields, a 64-bit leader_id, four strings and two booleans.
	/// Because the strings are variable-length, a record cannot be skipped and every field must be
	/// read in order.
	/// </summary>
	public override void Load(BinaryReader br)
	{
		int num = (int)br.ReadUInt16();
		p_room_info[] array = new p_room_info[num];
		for (int i = 0; i < num; i++)
		{
			p_room_info p_room_info = new p_room_info();
			p_room_info.id = br.ReadInt32();
			p_room_info.name = toc_base.LoadString(br);
			p_room_info.leader_id = br.ReadInt64();
			p_room_info.leader = toc_base.LoadString(br);
			p_room_info.leader_hero = br.ReadInt32();
			p_room_info.leader_device = toc_base.LoadString(br);
			p_room_info.map = br.ReadInt32();
			p_room_info.rule = toc_base.LoadString(br);
			p_room_info.player_count = br.ReadInt32();
			p_room_info.max_player = br.ReadInt32();
			p_room_info.spectators_count = br.ReadInt32();
			// ReadBoolean consumes one byte per flag, here fight and then password.
			p_room_info.fight = br.ReadBoolean();
			p_room_info.password = br.ReadBoolean();
			p_room_info.cur_round = br.ReadInt32();
			p_room_info.max_round = br.ReadInt32();
			p_room_info.level = br.ReadInt32();
			p_room_info.state = br.ReadInt32();
			array[i] = p_room_info;
		}
		this.list = array;
		this.sid = br.ReadUInt32();
	}
}
internal class tos_player_test_accessory_meterial : tos_base
{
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
			return "test_accessory_meterial";
		}
	}
	public override string Name
	{
		get
		{
			return "tos_player_test_accessory_meterial";
		}
	}
	public override int Id
	{
		get
		{
			return 131125;
		}
	}
	public int[] meterial_list;
	/// <summary>
	/// Sends the material ids as a counted int32 array; the matching toc class with the same Id
	/// decodes the reply.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		int[] array = this.meterial_list;
		tos_base.Assert(array != null, "null value: this.meterial_list", null);
		tos_base.Assert(array.Length <= 32767, "this.meterial_list length out of range:", new object[]
		{
			array.Length
		});
		bw.Write((ushort)array.Length);
		for (int i = 0; i < array.Length; i++)
		{
			bw.Write(array[i]);
		}
		bw.Write(this.sid);
	}
}
internal class toc_player_test_accessory_meterial : toc_base
{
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
			return "test_accessory_meterial";
		}
	}
	public override string Name
	{
		get
		{
			return "toc_player_test_accessory_meterial";
		}
	}
	public override int Id
	{
		get
		{
			return 131125;
		}
	}
	public int[] meterial_list;
	public p_item[] accessory_list;
	/// <summary>
	/// The reply echoes the material ids and then returns full p_item records. Each record is uid,
	/// item_id and item_cnt, then create_time and time_limit as uint32, then three nested counted
	/// arrays, then durability and is_arsenal.
	/// </summary>
	public override void Load(BinaryReader br)
	{
		int meterialCount = (int)br.ReadUInt16();
		int[] meterials = new int[meterialCount];
		for (int i = 0; i < meterialCount; i++)
		{
			meterials[i] = br.ReadInt32();
		}
		this.meterial_list = meterials;
		int itemCount = (int)br.ReadUInt16();
		p_item[] items = new p_item[itemCount];
		for (int j = 0; j < itemCount; j++)
		{
			p_item p_item = new p_item();
			p_item.uid = br.ReadInt32();
			p_item.item_id = br.ReadInt32();
			p_item.item_cnt = br.ReadInt32();
			p_item.create_time = br.ReadUInt32();
			p_item.time_limit = br.ReadUInt32();
			// The item's own accessory_values come before its chips, and both come before the
			// per-slot accessory list.
			int itemValueCount = (int)br.ReadUInt16();
			int[] itemValues = new int[itemValueCount];
			for (int k = 0; k < itemValueCount; k++)
			{
				itemValues[k] = br.ReadInt32();
			}
			p_item.accessory_values = itemValues;
			int chipCount = (int)br.ReadUInt16();
			p_chip_data[] chips = new p_chip_data[chipCount];
			for (int l = 0; l < chipCount; l++)
			{
				// Each chip is level and color, then a base and an extra attribute pair, then a
				// counted add_attr array. Each attribute is an int32 id plus a float value, 8
				// bytes. A chip with two added attributes therefore takes 4 + 4 + 8 + 8 + 2 + 16 =
				// 42 bytes.
				p_chip_data p_chip_data = new p_chip_data();
				p_chip_data.level = br.ReadInt32();
				p_chip_data.color = br.ReadInt32();
				p_chip_attr baseAttr = new p_chip_attr();
				baseAttr.id = br.ReadInt32();
				baseAttr.value = br.ReadSingle();
				p_chip_data.base_attr = baseAttr;
				p_chip_attr extraAttr = new p_chip_attr();
				extraAttr.id = br.ReadInt32();
				extraAttr.value = br.ReadSingle();
				p_chip_data.extra_attr = extraAttr;
				int addAttrCount = (int)br.ReadUInt16();
				p_chip_attr[] addAttrs = new p_chip_attr[addAttrCount];
				for (int m = 0; m < addAttrCount; m++)
				{
					p_chip_attr addAttr = new p_chip_attr();
					addAttr.id = br.ReadInt32();
					addAttr.value = br.ReadSingle();
					addAttrs[m] = addAttr;
				}
				p_chip_data.add_attr = addAttrs;
				chips[l] = p_chip_data;
			}
			p_item.chip = chips;
			int accessoryCount = (int)br.ReadUInt16();
			accessory[] accessories = new accessory[accessoryCount];
			for (int n = 0; n < accessoryCount; n++)
			{
				// Each slot entry holds its position, the item id, and its own counted value
				// array.
				accessory accessory = new accessory();
				accessory.pos = br.ReadInt32();
				accessory.item_id = br.ReadInt32();
				int valueCount = (int)br.ReadUInt16();
				int[] values = new int[valueCount];
				for (int v = 0; v < valueCount; v++)
				{
					values[v] = br.ReadInt32();
				}
				accessory.accessory_values = values;
				accessories[n] = accessory;
			}
			p_item.accessory_list = accessories;
			// durability and the one-byte is_arsenal flag close each item, after all nested
			// arrays.
			p_item.durability = br.ReadInt32();
			p_item.is_arsenal = br.ReadBoolean();
			items[j] = p_item;
		}
		this.accessory_list = items;
		this.sid = br.ReadUInt32();
	}
}
internal class tos_player_buyback_weapon_accessory : tos_base
{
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
			return "buyback_weapon_accessory";
		}
	}
	public override string Name
	{
		get
		{
			return "tos_player_buyback_weapon_accessory";
		}
	}
	public override int Id
	{
		get
		{
			return 131128;
		}
	}
	public int[] accessorys;
	/// <summary>
	/// Writes the accessory ids as a 16-bit count and int32 values, then sid; the list must be
	/// non-null and at most 32767 long.
	/// </summary>
	public override void Save(BinaryWriter bw)
	{
		int[] array = this.accessorys;
		tos_base.Assert(array != null, "null value: this.accessorys", null);
		tos_base.Assert(array.Length <= 32767, "this.accessorys length out of range:", new object[]
		{
			array.Length
		});
		bw.Write((ushort)array.Length);
		for (int i = 0; i < array.Length; i++)
		{
			bw.Write(array[i]);
		}
		bw.Write(this.sid);
	}
}
internal class toc_player_buyback_weapon_accessory : toc_base
{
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
			return "buyback_weapon_accessory";
		}
	}
	public override string Name
	{
		get
		{
			return "toc_player_buyback_weapon_accessory";
		}
	}
	public override int Id
	{
		get
		{
			return 131128;
		}
	}
	public int[] accessorys;
	public int coin;
	/// <summary>
	/// The reply echoes the accessory id list and then gives coin as an int32, both before sid.
	/// </summary>
	public override void Load(BinaryReader br)
	{
		int num = (int)br.ReadUInt16();
		int[] array = new int[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = br.ReadInt32();
		}
		this.accessorys = array;
		this.coin = br.ReadInt32();
		this.sid = br.ReadUInt32();
	}
}
internal class toc_player_exchange_list : toc_base
{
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
			return "exchange_list";
		}
	}
	public override string Name
	{
		get
		{
			return "toc_player_exchange_list";
		}
	}
	public override int Id
	{
		get
		{
			return 131133;
		}
	}
	public int[] list;
	/// <summary>
	/// Reads a counted int32 list followed by sid; a zero count gives an empty list.
	/// </summary>
	public override void Load(BinaryReader br)
	{
		int num = (int)br.ReadUInt16();
		int[] array = new int[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = br.ReadInt32();
		}
		this.list = array;
		this.sid = br.ReadUInt32();
	}
}
internal class toc_player_recharge_info : toc_base
{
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
			return "recharge_info";
		}
	}
	public override string Name
	{
		get
		{
			return "toc_player_recharge_info";
		}
	}
	public override int Id
	{
		get
		{
			return 131137;
		}
	}
	public int[] recharge_id_list;
	/// <summary>
	/// Uses the same counted int32 layout as the exchange list and stores the result in
	/// recharge_id_list.
	/// </summary>
	public override void Load(BinaryReader br)
	{
		int num = (int)br.ReadUInt16();
		int[] array = new int[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = br.ReadInt32();
		}
		this.recharge_id_list = array;
		this.sid = br.ReadUInt32();
	}
}
