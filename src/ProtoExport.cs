/*
 * Collects the concrete subclasses of tos_base and toc_base from the calling assembly and groups
 * them by the two underscore-separated parts of each class name. Each group gets an id, and each
 * message name within its group gets an id. Export passes this table to two writers. The first
 * writes C# partial classes plus a NetLayer factory. The second writes a brace-table config
 * listing ids and field layouts. Inside the C# writer, CodeSave emits the BinaryReader code that
 * fills Load and CodeLoad emits the BinaryWriter code that fills Save. Both take unique local
 * names from the shared mIdx counter through GenVal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

public static class ProtoExport
{
  class TypeInfo
  {
    public int msgid;
    public Type cls;
    public Type toc;
    
    public string GetMsgId(GroupInfo group)
    {
      // The group id goes in the high 16 bits and the message id in the low bits. For example,
      // group 2 with message 3 gives 0x20003.
      int id = (((group.msgid << 16) & ~0xffff) | msgid);
      return string.Format("0x{0:x}", id);
    }
  }

  class GroupInfo
  {
    public int msgid;
    public int cnt;
    public Dictionary<string, TypeInfo> tbl = new Dictionary<string, TypeInfo>();
  }

  static int mIdx;

  static void Assert(bool b, string s = "empty", object o = null)
  {
    if (!b)
      throw new Exception("assert failed:"+s+(o??""));
  }

  // 解析协议消息名
	static Dictionary<string, GroupInfo> ParseProto()
  {
    int group_cnt = 0;  //协议组的数量

    Dictionary<string, GroupInfo> tbl = new Dictionary<string, GroupInfo>();

    // Only concrete classes that derive from one of the two bases are taken.
    foreach (Type cls in Assembly.GetCallingAssembly().GetTypes())
    {
      if (!cls.IsClass || cls.IsAbstract)  // 只观察具体的子类型
        continue;

			if (!cls.IsSubclassOf(typeof(tos_base)) && !cls.IsSubclassOf(typeof(toc_base)))
				continue;

			// 解析得到群组名和消息短名
			string fullname = cls.Name;

      // Class names must look like prefix_group_msg. For example, "toc_player_login" gives group
      // "player" and message "login". Any further underscores stay in the message name.
      int idx1 = fullname.IndexOf('_');
      Assert(idx1 > 0);
      idx1++;
      int idx2 = fullname.IndexOf('_', idx1);
      Assert(idx2 > 0);

      string groupName = fullname.Substring(idx1, idx2 - idx1);
      string msgName = fullname.Substring(idx2 + 1);

      GroupInfo group;
      if (!tbl.TryGetValue(groupName, out group))
      {
        group = new GroupInfo();
        // Group ids start at 1 and follow the order in which the types are enumerated.
        group.msgid = ++group_cnt;
        tbl.Add(groupName, group);
      }

      TypeInfo msg;
      if (!group.tbl.TryGetValue(msgName, out msg))
      {
        msg = new TypeInfo();
        // Message ids start at 1 within each group. A tos and a toc with the same group and
        // message name share one TypeInfo and therefore one id.
        msg.msgid = group.cnt = ++group.cnt;
        group.tbl.Add(msgName, msg);
      }

      // tos subclasses fill cls and toc subclasses fill toc. A second type of the same kind with
      // the same name would overwrite the first.
      if (cls.IsSubclassOf(typeof(tos_base)))
        msg.cls = cls;
      else
        msg.toc = cls;
    }

    return tbl;
  }

  public static void Export()
  {
    var tbl = ParseProto();
    ExportExportProto(tbl, "Assets/Scripts/Game/Net/ProtoDefAuto.cs");

    ExportConfig(tbl, "../server/cfg/proto_def.config");
  }

	public static void Clear()
	{
		File.WriteAllText("Assets/Scripts/Game/Net/ProtoDefAuto.cs", "");
	}

  static void ExportExportProto(Dictionary<string, GroupInfo> tbl, string path)
  {
    // CreateText overwrites any existing file at the path.
    var sw = File.CreateText(path);

    sw.WriteLine("using System.IO;");
    sw.WriteLine();

    sw.WriteLine("static partial class NetLayer");
    sw.WriteLine("{");
    sw.WriteLine("  static NetLayer()");
    sw.WriteLine("  {");

    // This writes a static constructor that registers one creator in mCreater per toc message,
    // keyed by the combined id, and then calls Init.
    foreach (GroupInfo grp in tbl.Values)
    {
			foreach (TypeInfo msg in grp.tbl.Values)
			{
  			if (msg.toc == null)
					continue; // 只关心服务器发给客户端的消息

				sw.WriteLine("    mCreater[{0}] = () => new {1}();",
					msg.GetMsgId(grp), msg.toc.Name);
			}

			sw.WriteLine();
		}

    sw.WriteLine("    Init();");

    sw.WriteLine("  }");
    sw.WriteLine("}");

    sw.WriteLine();

    foreach (string group in tbl.Keys)
    {
      GroupInfo grp = tbl[group];
      foreach (string msg in grp.tbl.Keys)
      {
        TypeInfo msginfo = grp.tbl[msg];
        if (msginfo.toc != null)
        {
          // mIdx is reset for each generated class so that local names restart at 1 inside each
          // method body.
          mIdx = 0;
          sw.WriteLine("partial class {0}", msginfo.toc.Name);
          sw.WriteLine("{");
          sw.WriteLine("  public override string Typ {{ get {{ return \"{0}\"; }} }}", group);
          sw.WriteLine("  public override string Key {{ get {{ return \"{0}\"; }} }}", msg);
          sw.WriteLine("  public override string Name {{ get {{ return \"{0}\"; }} }}", msginfo.toc.Name);
          sw.WriteLine("  public override int Id {{ get {{ return {0}; }} }}", msginfo.GetMsgId(grp));
          sw.WriteLine();
          sw.WriteLine("  public override void Load(BinaryReader br)");
          sw.WriteLine("  {");
          // Fields are read in the order GetFields returns them, which sets the wire order of the
          // message.
          foreach (FieldInfo field in msginfo.toc.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
            CodeSave(sw, field.FieldType, field.Name, "    ");
          sw.WriteLine("  }");
          sw.WriteLine("}");
          sw.WriteLine();
        }
        if (msginfo.cls != null)
        {
          mIdx = 0;
          sw.WriteLine("partial class {0}", msginfo.cls.Name);
          sw.WriteLine("{");
          sw.WriteLine("  public override string Typ {{ get {{ return \"{0}\"; }} }}", group);
          sw.WriteLine("  public override string Key {{ get {{ return \"{0}\"; }} }}", msg);
          sw.WriteLine("  public override string Name {{ get {{ return \"{0}\"; }} }}", msginfo.cls.Name);
          sw.WriteLine("  public override int Id {{ get {{ return {0}; }} }}", msginfo.GetMsgId(grp));
          sw.WriteLine();
          sw.WriteLine("  public override void Save(BinaryWriter bw)");
          sw.WriteLine("  {");
          // Passing "this" skips both the temporary local and the null check in CodeLoad.
          CodeLoad(sw, msginfo.cls, "this", "    ");
          sw.WriteLine("  }");
          sw.WriteLine("}");
          sw.WriteLine();
        }
      }

      sw.WriteLine();
    }

    sw.Close();
  }

	static void CodeSave(StreamWriter sw, Type tp, string exp, string col)
  {
    Assert(!tp.IsEnum, "unsupported enum:", tp);

    // EptInt and EptFloat are read as plain Int32 and Single values.
    if (tp.IsPrimitive || tp == typeof(EptFloat) || tp == typeof(EptInt))
    {
      string method = null;
      if (tp == typeof(bool))
        method = "br.ReadBoolean";

      else if (tp == typeof(byte))
        method = "br.ReadByte";

      else if (tp == typeof(int) || tp == typeof(EptInt))
        method = "br.ReadInt32";

      else if (tp == typeof(short))
        method = "br.ReadInt16";

      else if (tp == typeof(uint))
        method = "br.ReadUInt32";

      else if (tp == typeof(long))
        method = "br.ReadInt64";

      else if (tp == typeof(float) || tp == typeof(EptFloat))
        method = "br.ReadSingle";

      else if (tp == typeof(double))
        method = "br.ReadDouble";

      // Primitives missing from the list above, such as char, sbyte, ushort and ulong, fail here.
      Assert(method != null, "unsupported PrimitiveType:" + tp);
      sw.WriteLine("{0}{1} = {2}();", col, exp, method);
      return;
    }

    Assert(!tp.IsInterface, "unsupported Interface:", tp);

    if (tp == typeof(string))
    {
      sw.WriteLine("{0}{1} = LoadString(br);", col, exp);
      return;
    }

    if (tp == typeof(CDict))
    {
      sw.WriteLine("{0}{1} = CJsonHelper.Load(LoadString(br)) as CDict;", col, exp);
      return;
    }

    // A byte array is a ushort length followed by that many raw bytes.
    if (tp == typeof(byte[]))
    {
      string len = GenVal("len");
      sw.WriteLine("{0}int {1} = br.ReadUInt16();", col, len);
      sw.WriteLine("{0}{1} = br.ReadBytes({2});", col, exp, len);
      return;
    }

    if (tp.IsArray)
    {
      string len = GenVal("len");
      string ary = GenVal("ary");
      string idx = GenVal("idx");
      string elem = ToString(tp.GetElementType());

      string left;
      if (tp.GetElementType().IsArray)
      {
        // 声明多维数组时,维度应该写在变量名后边
        // eg. int[] a_xyz[2][3][4]
        //     new int[Length][][];

        int p = elem.IndexOf('[');
        // For int[][], elem is "System.Int32[]", so left becomes "System.Int32[len1][]" and the
        // generated allocation is new System.Int32[len1][].
        left = elem.Substring(0, p) + string.Format("[{0}]", len) + elem.Substring(p);
      }
      else
        left = string.Format("{0}[{1}]", elem, len);

      sw.WriteLine("{0}int {1} = br.ReadUInt16();", col, len);
      sw.WriteLine("{0}{1}[] {2} = new {3};", col, elem, ary, left);

      // Each element is read by a recursive call that is indented one level deeper, and the filled
      // array is assigned once the loop ends.
      sw.WriteLine("{0}for (int {1} = 0; {1} < {2}; {1}++)", col, idx, len);
      sw.WriteLine("{0}{{", col);
      CodeSave(sw, tp.GetElementType(), string.Format("{0}[{1}]", ary, idx), col + "  ");
      sw.WriteLine("{0}}}", col);
      sw.WriteLine("{0}{1} = {2};", col, exp, ary);

      return;
    }

		// Anything that gets past this assert is treated as a class. The generated code creates it
		// with new and reads each public declared field at the same indent.
		Assert(!typeof(System.Collections.IEnumerable).IsAssignableFrom(tp), "unsupported IEnumerable:", tp);

		// class
		string cls = GenVal("cls");
		sw.WriteLine("{0}{1} {2} = new {1}();", col, ToString(tp), cls);
		foreach (FieldInfo field in tp.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
		  CodeSave(sw, field.FieldType, string.Format("{0}.{1}", cls, field.Name), col);

		sw.WriteLine("{0}{1} = {2};", col, exp, cls);
  }

	static void CodeLoad(StreamWriter sw, Type tp, string exp, string col)
  {
    Assert(!tp.IsEnum, "unsupported enum:", tp);

    if (tp.IsPrimitive)
		{
      sw.WriteLine("{0}bw.Write({1});", col, exp);
      return;
    }

		if (tp == typeof(EptFloat) || tp == typeof(EptInt))
		{
			sw.WriteLine("{0}bw.Write({1}.val);", col, exp);
			return;
		}
		
    Assert(!tp.IsInterface, "unsupported Interface:", tp);

    if (tp == typeof(CDict))
    {
      sw.WriteLine("{0}SaveString(bw, CJsonHelper.Save({1}));", col, exp);
      return;
    }

    if (tp == typeof(string))
    {
      sw.WriteLine("{0}SaveString(bw, {1});", col, exp);
      return;
    }

    string tmp = exp;
    // An expression containing '.' or '[' is first copied to a local, so the null check and length
    // use one evaluation. For example, "this.items" becomes "var ary1 = this.items;".
    if (tmp.IndexOfAny(new []{'.', '['}) >= 0)
    {
      tmp = GenVal("ary");
      sw.WriteLine("{0}var {1} = {2};", col, tmp, exp);
    }

    // Every reference-typed value except "this" gets a generated null assert.
    if (!tp.IsValueType && exp != "this")
      sw.WriteLine("{0}Assert({1} != null, \"null value: {2}\");", col, tmp, exp);

    if (tp == typeof(byte[]))
    {
      // The length is limited to short.MaxValue (32767), and then written as a ushort prefix.
      sw.WriteLine("{0}Assert({1}.Length <= short.MaxValue, \"{2} length out of range:\", {1}.Length);", col, tmp, exp);
      sw.WriteLine("{0}bw.Write((ushort){1}.Length);", col, tmp);
      sw.WriteLine("{0}bw.Write({1}, 0, {1}.Length);", col, tmp);
      return;
    }

    if (tp.IsArray)
    {
      string idx = GenVal("idx");

      sw.WriteLine("{0}Assert({1}.Length <= short.MaxValue, \"{2} length out of range:\", {1}.Length);", col, tmp, exp);
      sw.WriteLine("{0}bw.Write((ushort){1}.Length);", col, tmp);

      sw.WriteLine("{0}for (int {1} = 0; {1} < {2}.Length; {1}++)", col, idx, tmp);
      sw.WriteLine("{0}{{", col);
      CodeLoad(sw, tp.GetElementType(), string.Format("{0}[{1}]", tmp, idx), col + "  ");
      sw.WriteLine("{0}}}", col);

      return;
    }

		// class
    Assert(tp.Namespace == "UnityEngine" || tp.Namespace == null, "unsupported type:", tp);
    foreach (FieldInfo field in tp.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
      CodeLoad(sw, field.FieldType, string.Format("{0}.{1}", tmp, field.Name), col);
  }

	static string GenVal(string prefix)
	{
		// Pre-increment makes the first generated name prefix1 after a reset.
		return prefix + (++mIdx);
	}

  static string ToString(Type type)
  {
    // FullName marks nested types with '+', which C# source needs as '.'.
    return type.FullName.Replace('+', '.');
  }

  static void ExportConfig(Dictionary<string, GroupInfo> tbl, string path)
  {
    var sw = File.CreateText(path);

    // The toc table is keyed by group and then by message name, and each entry holds its id, class
    // name and field layout.
    sw.WriteLine("toc = {");
		foreach (string group in tbl.Keys)
		{
			GroupInfo grp = tbl[group];
			sw.WriteLine("  {0} = {{", group);
			foreach (string msg in grp.tbl.Keys)
			{
				TypeInfo type = grp.tbl[msg];
				if (type.toc == null)
					continue;

				sw.WriteLine("    {0} = {{id={1}, name=\"{2}\", def={3}}},", msg,
					grp.tbl[msg].GetMsgId(grp), type.toc.Name, ToTable(type.toc, "    "));
			}
			sw.WriteLine("  },");
		}
    sw.WriteLine("}");

    sw.WriteLine();
    sw.WriteLine("tos = {");
		foreach (string group in tbl.Keys)
		{
			GroupInfo grp = tbl[group];

			// A blank line follows a group only when at least one tos entry was written for it.
			bool hasLine = true;
			foreach (string msg in grp.tbl.Keys)
			{
				TypeInfo type = grp.tbl[msg];
				if (type.cls == null)
					continue;

				hasLine = false;
				sw.WriteLine("  [{0}] = {{typ=\"{1}\", key=\"{2}\", name=\"{3}\", def={4}}},",
					type.GetMsgId(grp), group, msg, type.cls.Name, ToTable(type.cls, "  "));
			}

			if (!hasLine)
				sw.WriteLine();
		}
    sw.WriteLine("}");

    sw.WriteLine();
    sw.WriteLine("group = {");
    foreach (string group in tbl.Keys)
    {
      // Each group is written both ways, id to name and name to id.
      sw.WriteLine("    [0x{0:x}] = \"{1}\",", tbl[group].msgid, group);
      sw.WriteLine("    {0} = 0x{1:x},", group, tbl[group].msgid);
    }
    sw.WriteLine("}");

    sw.WriteLine();
    sw.Close();
  }

  static string ToTable(Type tp, string col)
  {
    // byte[] is described as "string". Other arrays are described as {array=element}, nested as
    // deep as needed.
    if (tp == typeof(byte[]))
      return "\"string\"";

    if (tp.IsArray)
      return string.Format("{{array={0}}}", ToTable(tp.GetElementType(), col));

    Assert(!tp.IsEnum, "empty");

    // Primitives and string use the lowercased CLR name, for example Int32 → "int32" and Single →
    // "single".
    if (tp.IsPrimitive || tp == typeof(string))
      return string.Format("\"{0}\"", tp.Name.ToLower());

    if (tp == typeof(EptFloat))
      return "\"single\"";

    if (tp == typeof(EptInt))
      return "\"int32\"";

    if (tp == typeof(CDict))
      return "\"json\"";

    string col2 = col + "  ";
		
		// class
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
    sb.AppendLine("{");

		foreach (FieldInfo field in tp.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
		{
			// Each field becomes {"name", type, range}. The range is nil unless a
			// TableRangeAttribute supplies one.
			string range = "nil";
			foreach (System.Attribute attr in field.GetCustomAttributes(false))
			{
				var tableRange = attr as TableRangeAttribute;
				if (tableRange != null)
					range = tableRange.Range;
			}

			// Nested class layouts indent two more spaces per level.
			sb.AppendFormat("{0}{{\"{1}\", {2}, {3}}},\r\n", col2, field.Name, ToTable(field.FieldType, col2), range);
		}

    sb.AppendFormat("{0}}}", col);
		return sb.ToString();
  }

}
