/*
 * Defines the fight-category protocol messages as classes that turn fields into a little-endian
 * binary stream and back. Outgoing tos_ classes override Save to write each field in a fixed order
 * that always ends with sid. Incoming toc_ classes override Load to read fields in the same kind
 * of fixed order; those derived from toc_fight_base then read from, msgId and sid, while those
 * derived from toc_base read only sid. Arrays travel as a ushort count followed by their elements,
 * and Vector3 values travel as three floats x, y, z. Where a tos_ and a toc_ class share a Key
 * they also share an Id, so the write order on one side and the read order on the other form the
 * wire contract.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Sends movement state. After the pos array come two short angles, two one-byte fields, a two-byte
/// short time and a four-byte float timeStamp.
/// </summary>
class tos_fight_move : tos_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "move"; } }
    public override string Name{ get { return "tos_fight_move"; } }
    public override int Id { get { return 262146; } }

    // protocol fields here
    public short[] pos;
    public short anglePitch;
    public short angleY;
    public byte moveState;
    public byte clientSpeed;
    public short time;
    public float timeStamp;

    public override void Save(BinaryWriter bw){
        // Save checks through Assert that pos is set and that its length fits a signed 16-bit
        // count before casting it to ushort. For example, a pos of three shorts goes out as the
        // count 3 followed by six bytes.
        Assert(pos != null, "null value: this.pos", null);
        Assert(pos.Length <= 32767, "this.pos length out of range:", pos.Length);
        bw.Write((ushort)pos.Length);
        for(int i1 = 0; i1 < pos.Length; ++i1){
            bw.Write(pos[i1]);
        }
        bw.Write(anglePitch);
        bw.Write(angleY);
        bw.Write(moveState);
        bw.Write(clientSpeed);
        bw.Write(time);
        bw.Write(timeStamp);
        bw.Write(sid);
    }
}

/// <summary>
/// Load reads twelve bytes of floats into pos and then sid. Because this class derives from
/// toc_base rather than toc_fight_base, it reads no from or msgId.
/// </summary>
class toc_fight_fixpos : toc_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "fixpos"; } }
    public override string Name{ get { return "toc_fight_fixpos"; } }
    public override int Id { get { return 262147; } }

    // protocol fields here
    public Vector3 pos;

    public override void Load(BinaryReader br){
        pos = new Vector3(); pos.x = br.ReadSingle(); pos.y = br.ReadSingle(); pos.z = br.ReadSingle();
        sid = br.ReadUInt32();
    }
}

class tos_fight_fire : tos_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "fire"; } }
    public override string Name{ get { return "tos_fight_fire"; } }
    public override int Id { get { return 262148; } }

    // protocol fields here
    public p_hit_info[][] hitList;
    public short[] cameraRot;
    public Vector3 hitPos;
    public int bullet_id;
    public Vector3 firePos;
    public float timeStamp;

    /// <summary>
    /// Save writes hitList as nested counted arrays: an outer ushort count, then for each inner
    /// array its own ushort count and its entries. For example, two inner arrays holding one and
    /// zero entries produce count 2, count 1, one 28-byte entry, then count 0.
    /// </summary>
    public override void Save(BinaryWriter bw){
        Assert(hitList != null, "null value: this.hitList", null);
        Assert(hitList.Length <= 32767, "this.hitList length out of range:", hitList.Length);
        bw.Write((ushort)hitList.Length);
        for(int i1 = 0; i1 < hitList.Length; ++i1){
            p_hit_info[] ary1 = hitList[i1];
            // Each inner array and each entry is checked through Assert before use, because
            // .Length or a field access on null would otherwise throw partway through the write.
            Assert(ary1 != null, "null value: ary1[idx2]", null);
            Assert(ary1.Length <= 32767, "ary1[idx2] length out of range:", ary1.Length);
            bw.Write((ushort)ary1.Length);
            for(int i2 = 0; i2 < ary1.Length; ++i2){
                p_hit_info p1 = ary1[i2];
                Assert(p1 != null, "null value: ary3[idx4]", null);
                bw.Write(p1.matType);
                bw.Write(p1.actorId);
                bw.Write(p1.bodyPart);
                // Vector3 is a struct, so the local holds a copy, and its components are written
                // in x, y, z order like every vector in this file.
                Vector3 tmp3 = p1.pos;
                bw.Write(tmp3.x); bw.Write(tmp3.y); bw.Write(tmp3.z);
                bw.Write(p1.timeStamp);
            }
        }
        // cameraRot follows the whole hitList, using the same 32767 bound and ushort count as the
        // other arrays.
        Assert(cameraRot != null, "null value: this.cameraRot", null);
        Assert(cameraRot.Length <= 32767, "this.cameraRot length out of range:", cameraRot.Length);
        bw.Write((ushort)cameraRot.Length);
        for(int i2 = 0; i2 < cameraRot.Length; ++i2){
            bw.Write(cameraRot[i2]);
        }
        Vector3 tmp1 = hitPos;
        bw.Write(tmp1.x); bw.Write(tmp1.y); bw.Write(tmp1.z);
        bw.Write(bullet_id);
        Vector3 tmp2 = firePos;
        bw.Write(tmp2.x); bw.Write(tmp2.y); bw.Write(tmp2.z);
        bw.Write(timeStamp);
        bw.Write(sid);
    }
}

/// <summary>
/// One damage result as read by toc_fight_fire and toc_fight_hit. On the wire each entry is 18
/// bytes: actorId, bodyPart, life as a float, armor, then one byte for die and one for hurtType.
/// </summary>
class p_hit_info_toc {
    public int actorId;
    public int bodyPart;
    public float life;
    public int armor;
    public bool die;
    public byte hurtType;
}

/// <summary>
/// Load matches tos_fight_fire for cameraRot, hitPos and bullet_id, but hitList arrives as a flat
/// array of p_hit_info_toc and firePos as a counted short array rather than three floats. No
/// timeStamp is read.
/// </summary>
class toc_fight_fire : toc_fight_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "fire"; } }
    public override string Name{ get { return "toc_fight_fire"; } }
    public override int Id { get { return 262148; } }

    // protocol fields here
    public p_hit_info_toc[] hitList;
    public short[] cameraRot;
    public Vector3 hitPos;
    public int bullet_id;
    public short[] firePos;

    public override void Load(BinaryReader br){
        // Counts are read as ushort, so Load accepts up to 65535 entries, more than the 32767 the
        // Save methods allow. A stream that ends early makes BinaryReader throw
        // EndOfStreamException, and fields assigned before that point keep their new values.
        int l1 = br.ReadUInt16();
        p_hit_info_toc[] tmp1 = new p_hit_info_toc[l1];
        for(int i1 = 0; i1 < l1; ++i1){
            p_hit_info_toc p1 = new p_hit_info_toc();
            p1.actorId = br.ReadInt32();
            p1.bodyPart = br.ReadInt32();
            p1.life = br.ReadSingle();
            p1.armor = br.ReadInt32();
            p1.die = br.ReadBoolean();
            p1.hurtType = br.ReadByte();
            tmp1[i1] = p1;
        }
        // The array is filled in a local and assigned only after all of its entries are read, so a
        // failure mid-list leaves hitList unchanged.
        hitList = tmp1;
        int l2 = br.ReadUInt16();
        short[] tmp2 = new short[l2];
        for(int i2 = 0; i2 < l2; ++i2){
            tmp2[i2] = br.ReadInt16();
        }
        cameraRot = tmp2;
        hitPos = new Vector3(); hitPos.x = br.ReadSingle(); hitPos.y = br.ReadSingle(); hitPos.z = br.ReadSingle();
        bullet_id = br.ReadInt32();
        int l3 = br.ReadUInt16();
        short[] tmp3 = new short[l3];
        for(int i3 = 0; i3 < l3; ++i3){
            tmp3[i3] = br.ReadInt16();
        }
        firePos = tmp3;
        // from, msgId and sid come after the message body in every toc_fight_base message, in this
        // order.
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}

class tos_fight_hit : tos_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "hit"; } }
    public override string Name{ get { return "tos_fight_hit"; } }
    public override int Id { get { return 262149; } }

    // protocol fields here
    public p_hitg_info_toc[] hitList;
    public int bullet_id;
    public int atkIdx;
    public int skillId;

    /// <summary>
    /// Each entry goes out as id, pos as three floats, bodyPart, then timeStamp. The list is
    /// checked the same way as the other arrays before its count is cast to ushort.
    /// </summary>
    public override void Save(BinaryWriter bw){
        Assert(hitList != null, "null value: this.hitList", null);
        Assert(hitList.Length <= 32767, "this.hitList length out of range:", hitList.Length);
        bw.Write((ushort)hitList.Length);
        for(int i1 = 0; i1 < hitList.Length; ++i1){
            p_hitg_info_toc p1 = hitList[i1];
            Assert(p1 != null, "null value: ary1[idx2]", null);
            bw.Write(p1.id);
            Vector3 tmp1 = p1.pos;
            bw.Write(tmp1.x); bw.Write(tmp1.y); bw.Write(tmp1.z);
            bw.Write(p1.bodyPart);
            bw.Write(p1.timeStamp);
        }
        bw.Write(bullet_id);
        bw.Write(atkIdx);
        bw.Write(skillId);
        bw.Write(sid);
    }
}

/// <summary>
/// Load reads the same 18-byte p_hit_info_toc entries as toc_fight_fire. It then reads fromPos as
/// three floats and the ints bullet_id, atkIdx and skillId.
/// </summary>
class toc_fight_hit : toc_fight_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "hit"; } }
    public override string Name{ get { return "toc_fight_hit"; } }
    public override int Id { get { return 262149; } }

    // protocol fields here
    public p_hit_info_toc[] hitList;
    public Vector3 fromPos;
    public int bullet_id;
    public int atkIdx;
    public int skillId;

    public override void Load(BinaryReader br){
        int l1 = br.ReadUInt16();
        p_hit_info_toc[] tmp1 = new p_hit_info_toc[l1];
        for(int i1 = 0; i1 < l1; ++i1){
            p_hit_info_toc p1 = new p_hit_info_toc();
            p1.actorId = br.ReadInt32();
            p1.bodyPart = br.ReadInt32();
            p1.life = br.ReadSingle();
            p1.armor = br.ReadInt32();
            p1.die = br.ReadBoolean();
            p1.hurtType = br.ReadByte();
            tmp1[i1] = p1;
        }
        hitList = tmp1;
        fromPos = new Vector3(); fromPos.x = br.ReadSingle(); fromPos.y = br.ReadSingle(); fromPos.z = br.ReadSingle();
        bullet_id = br.ReadInt32();
        atkIdx = br.ReadInt32();
        skillId = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}

class tos_fight_atk : tos_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "atk"; } }
    public override string Name{ get { return "tos_fight_atk"; } }
    public override int Id { get { return 262150; } }

    // protocol fields here
    public int firePose;
    public Vector3 fireDir;
    public int index;
    public int bullet_id;
    public int action;
    public float time;
    /// <summary>
    /// type and seq start at 0, so a caller that never sets them sends zeros.
    /// </summary>
    public int type = 0;
    public int seq = 0;

    /// <summary>
    /// Fixed-size layout with no arrays: firePose, fireDir as three floats, index, bullet_id and
    /// action, then the float time, type and seq.
    /// </summary>
    public override void Save(BinaryWriter bw){
        bw.Write(firePose);
        Vector3 tmp1 = fireDir;
        bw.Write(tmp1.x); bw.Write(tmp1.y); bw.Write(tmp1.z);
        bw.Write(index);
        bw.Write(bullet_id);
        bw.Write(action);
        bw.Write(time);
        bw.Write(type);
        bw.Write(seq);
        bw.Write(sid);
    }
}

/// <summary>
/// Same layout as tos_fight_atk, except that no time float sits between action and type. The
/// trailing from, msgId and sid follow.
/// </summary>
class toc_fight_atk : toc_fight_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "atk"; } }
    public override string Name{ get { return "toc_fight_atk"; } }
    public override int Id { get { return 262150; } }

    // protocol fields here
    public int firePose;
    public Vector3 fireDir;
    public int index;
    public int bullet_id;
    public int action;
    public int type = 0;
    public int seq = 0;

    public override void Load(BinaryReader br){
        firePose = br.ReadInt32();
        fireDir = new Vector3(); fireDir.x = br.ReadSingle(); fireDir.y = br.ReadSingle(); fireDir.z = br.ReadSingle();
        index = br.ReadInt32();
        bullet_id = br.ReadInt32();
        action = br.ReadInt32();
        type = br.ReadInt32();
        seq = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Three vectors per entry, 36 bytes on the wire. Both multi_atk classes write and read them in the
/// order speedDir, fireDir, fromPos.
/// </summary>
class p_multi_atk_info {
    public Vector3 speedDir;
    public Vector3 fireDir;
    public Vector3 fromPos;
}

class tos_fight_multi_atk : tos_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "multi_atk"; } }
    public override string Name{ get { return "tos_fight_multi_atk"; } }
    public override int Id { get { return 262151; } }

    // protocol fields here
    public p_multi_atk_info[] list;
    public int skill_id;

    /// <summary>
    /// Each entry must be non-null. With an empty list only a zero count, skill_id and sid are
    /// written.
    /// </summary>
    public override void Save(BinaryWriter bw){
        Assert(list != null, "null value: this.list", null);
        Assert(list.Length <= 32767, "this.list length out of range:", list.Length);
        bw.Write((ushort)list.Length);
        for(int i1 = 0; i1 < list.Length; ++i1){
            p_multi_atk_info p1 = list[i1];
            Assert(p1 != null, "null value: ary1[idx2]", null);
            Vector3 tmp1 = p1.speedDir;
            bw.Write(tmp1.x); bw.Write(tmp1.y); bw.Write(tmp1.z);
            Vector3 tmp2 = p1.fireDir;
            bw.Write(tmp2.x); bw.Write(tmp2.y); bw.Write(tmp2.z);
            Vector3 tmp3 = p1.fromPos;
            bw.Write(tmp3.x); bw.Write(tmp3.y); bw.Write(tmp3.z);
        }
        bw.Write(skill_id);
        bw.Write(sid);
    }
}

class toc_fight_multi_atk : toc_fight_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "multi_atk"; } }
    public override string Name{ get { return "toc_fight_multi_atk"; } }
    public override int Id { get { return 262151; } }

    // protocol fields here
    public p_multi_atk_info[] list;
    public int skill_id;

    /// <summary>
    /// A count of 0 yields an empty array rather than null.
    /// </summary>
    public override void Load(BinaryReader br){
        int l1 = br.ReadUInt16();
        p_multi_atk_info[] tmp1 = new p_multi_atk_info[l1];
        for(int i1 = 0; i1 < l1; ++i1){
            p_multi_atk_info p1 = new p_multi_atk_info();
            p1.speedDir = new Vector3(); p1.speedDir.x = br.ReadSingle(); p1.speedDir.y = br.ReadSingle(); p1.speedDir.z = br.ReadSingle();
            p1.fireDir = new Vector3(); p1.fireDir.x = br.ReadSingle(); p1.fireDir.y = br.ReadSingle(); p1.fireDir.z = br.ReadSingle();
            p1.fromPos = new Vector3(); p1.fromPos.x = br.ReadSingle(); p1.fromPos.y = br.ReadSingle(); p1.fromPos.z = br.ReadSingle();
            tmp1[i1] = p1;
        }
        list = tmp1;
        skill_id = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}

class tos_fight_leave : tos_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "leave"; } }
    public override string Name{ get { return "tos_fight_leave"; } }
    public override int Id { get { return 262154; } }

    // protocol fields here
    public bool is_team_leave;
    public bool is_kick_out;

    /// <summary>
    /// Each bool is written by BinaryWriter as a single byte, so the body is two bytes before sid.
    /// </summary>
    public override void Save(BinaryWriter bw){
        bw.Write(is_team_leave);
        bw.Write(is_kick_out);
        bw.Write(sid);
    }
}

class toc_fight_switch_weapon : toc_fight_base {
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "switch_weapon"; } }
    public override string Name{ get { return "toc_fight_switch_weapon"; } }
    public override int Id { get { return 262155; } }

    // protocol fields here
    public int id;

    /// <summary>
    /// The only field is id, read as an int ahead of the toc_fight_base trailer.
    /// </summary>
    public override void Load(BinaryReader br){
        id = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}

/// <summary>
/// Entry type for the nested hitList of tos_fight_fire. It is written as matType, actorId,
/// bodyPart, pos and timeStamp, 28 bytes per entry.
/// </summary>
class p_hit_info {
    public int matType;
    public int actorId;
    public int bodyPart;
    public Vector3 pos;
    public float timeStamp;
}
