/*
 * Parses tab-separated table text into an array of TConfigLine rows, matching header names to the
 * row type's public fields through reflection, and indexes rows by a key column when one is named.
 * Load fills m_fieldNames, m_fieldComments, m_dataArr and the private dictionary. Export writes
 * the same format back from those fields, and Clone and Load(config) copy a table by
 * round-tripping through Export text. ParseValue and ValueToText are mirror dispatchers on field
 * type. Arrays split on ';' and nested arrays on '#'. Unity does not serialize the private
 * Dictionary, so after an asset is deserialized ReBuildDic must run before GetLine.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// 配置表基类：读取并导出以制表符分隔的表格数据
/// </summary>
public class ConfigBase<TConfigLine> : ScriptableObject, IConfig where TConfigLine : class
{
	/// <summary>
	/// Separates columns, both in each row and in the header and comment lines.
	/// </summary>
	private const char SPLIT_FIELD = '\t';
	/// <summary>
	/// Separates array elements in a cell; compound values such as Vector2 or ItemInfo also fall
	/// back to it when their text has no '#'.
	/// </summary>
	private const char SPLIT_ARRAY = ';';
	/// <summary>
	/// Separates the items of a Vector3[] field, whose parts use '#' instead.
	/// </summary>
	private const char SPLIT_ARRAY_2 = ',';
	/// <summary>
	/// Separates the elements of a nested array inside one ';' element, and the parts of compound
	/// values.
	/// </summary>
	private const char SPLIT_SUB_ARRAY = '#';
	private const char SPLIT_SUB_ARRAY_2 = '~';
	private const char SPLIT_SUB_ARRAY_3 = '^';
	private const char SPLIT_SUB_ARRAY_4 = '*';

	/// <summary>
	/// These status codes are returned by the parse and text helpers; Load and Export turn every
	/// non-success code into an exception naming the row and column.
	/// </summary>
	public const int ERROR_CODE_SUCCESS = 0;
	public const int ERROR_CODE_PARSE_FAILED = 1;
	public const int ERROR_CODE_NOT_SUPPORT_TYPE = 2;

	/// <summary>
	/// Cached Type objects, compared by reference in the dispatch chains of ParseValue and
	/// ValueToText.
	/// </summary>
	private static readonly Type TYPE_INT = typeof(int);
	private static readonly Type TYPE_EPT_INT = typeof(EptInt);
	private static readonly Type TYPE_BOOL = typeof(bool);
	private static readonly Type TYPE_FLOAT = typeof(float);
	private static readonly Type TYPE_EPT_FLOAT = typeof(EptFloat);
	private static readonly Type TYPE_STRING = typeof(string);
	private static readonly Type TYPE_VECTOR2 = typeof(Vector2);
	private static readonly Type TYPE_VECTOR3 = typeof(Vector3);
	private static readonly Type TYPE_VECTOR3_ARRAY = typeof(Vector3[]);
	private static readonly Type TYPE_ITEM = typeof(ItemInfo);
	private static readonly Type TYPE_ATTR = typeof(AttrInfo);
	/// <summary>
	/// Compared against a field type's BaseType, so any enum type takes the enum branch.
	/// </summary>
	private static readonly Type TYPE_ENUM = typeof(Enum);
	private static readonly Type TYPE_ROBOT = typeof(RobotInfo);
	private static readonly Type TYPE_ITEM_MALL_PRICE = typeof(ItemMallPrice);
	private static readonly Type TYPE_MALL_COST_DATA = typeof(MallCostData);
	private static readonly Type TYPE_MALL_DISCOUNT_DATA = typeof(MallDiscountData);
	/// <summary>
	/// An empty cell for an array field parses as a zero-length array; splitting "" directly would
	/// give one empty element instead.
	/// </summary>
	private static readonly string[] ZERO_STRINGS_ARRAY = new string[0];

	/// <summary>
	/// These fields are public, so Unity serializes them with the asset. m_dataArr holds one entry
	/// per data row, in file order.
	/// </summary>
	public TConfigLine[] m_dataArr;
	public string[] m_fieldNames;
	/// <summary>
	/// Stays null when the second line is not a comment row, and Export then writes no comment
	/// line.
	/// </summary>
	public string[] m_fieldComments;
	/// <summary>
	/// An empty key name means no dictionary is built, and GetLine throws.
	/// </summary>
	public string m_keyName;

	/// <summary>
	/// Keys are the parsed cell values, boxed.
	/// </summary>
	private Dictionary<object, TConfigLine> m_dataDic;
	/// <summary>
	/// Index of the first data line: 2 when a comment row follows the header, otherwise 1.
	/// </summary>
	private int m_dataStartLine = 2;

	protected ConfigBase(string keyName = "")
	{
		m_keyName = keyName;
	}

	/// <summary>
	/// 从表格文本读取数据
	/// </summary>
	public void Load(string content)
	{
		if (string.IsNullOrEmpty(content))
		{
			throw new Exception(FormatError("Configuration content is null"));
		}

		List<string> lines = Util.StrToLines(content);
		int lineCount = lines.Count;
		bool hasComments = false;
		if (lines.Count > 1)
		{
			hasComments = lines[1].StartsWith("//") || lines[1].StartsWith("\t") || lines[1].StartsWith("\r") || lines[1].StartsWith("\n");
		}
		m_dataStartLine = hasComments ? 2 : 1;

		TConfigLine[] dataArr = new TConfigLine[lineCount - m_dataStartLine];
		FieldInfo[] fields = typeof(TConfigLine).GetFields();
		string[] fieldNames = lines[0].Split(SPLIT_FIELD);
		int keyColumn = -1;
		m_fieldNames = fieldNames;
		m_fieldComments = hasComments ? lines[1].Split(SPLIT_FIELD) : null;

		bool anyMatched = false;
		// Maps each column to the index of its field, or to -1 for a header that matches no field;
		// such columns are skipped. For a header "ID\tNote" where only ID is a field, Note maps to
		// -1.
		int[] columnFields = new int[fieldNames.Length];
		for (int column = 0; column < fieldNames.Length; column++)
		{
			bool matched = false;
			for (int f = 0; f < fields.Length; f++)
			{
				if (fieldNames[column] == fields[f].Name)
				{
					matched = true;
					columnFields[column] = f;
					// The key column is recorded only if the key name is also a matching field
					// name.
					if (fieldNames[column] == m_keyName)
					{
						keyColumn = column;
					}
					break;
				}
			}
			if (!matched)
			{
				columnFields[column] = -1;
			}
			anyMatched |= matched;
		}

		// At least one header must match a field; otherwise the text is rejected.
		if (fieldNames.Length == 0 || !anyMatched)
		{
			throw new Exception(FormatError("Configuration format error"));
		}

		if (!string.IsNullOrEmpty(m_keyName))
		{
			m_dataDic = new Dictionary<object, TConfigLine>();
		}

		for (int row = m_dataStartLine; row < lineCount; row++)
		{
			string[] values = lines[row].Split(SPLIT_FIELD);
			TConfigLine line = Activator.CreateInstance<TConfigLine>();
			object key = null;
			// A row may be shorter than the header, and its missing trailing cells leave the
			// fields at their defaults; a longer row throws.
			if (values.Length > columnFields.Length)
			{
				throw new Exception(FormatError("The number of data columns exceeded the subject's", row + 1));
			}

			for (int column = 0; column < values.Length; column++)
			{
				string text = values[column];
				int fieldIndex = columnFields[column];
				if (text == null || fieldIndex == -1)
				{
					continue;
				}

				object value;
				int result;
				Type fieldType = fields[fieldIndex].FieldType;
				if (fieldType.IsArray)
				{
					// Array cells are split on ';' here; nested element arrays are split further
					// on '#' inside ParseArray.
					result = ParseArray(fieldType.GetElementType(), string.IsNullOrEmpty(text) ? ZERO_STRINGS_ARRAY : text.Split(SPLIT_ARRAY), out value);
				}
				else
				{
					result = ParseValue(fieldType, text, out value);
				}

				if (result == ERROR_CODE_SUCCESS)
				{
					fields[fieldIndex].SetValue(line, value);
				}
				else if (result == ERROR_CODE_PARSE_FAILED)
				{
					throw new Exception(FormatError("Failed to convert data format", row + 1, fieldNames[column]));
				}
				else if (result == ERROR_CODE_NOT_SUPPORT_TYPE)
				{
					throw new Exception(FormatError("Unsupported data type", row + 1, fieldNames[column]));
				}

				if (column == keyColumn)
				{
					// The key is the parsed value, so an int key column stores boxed ints.
					// GetLine(5) finds the row, but GetLine("5") or GetLine(5L) does not, because
					// boxed equality depends on type.
					key = value;
				}
			}

			dataArr[row - m_dataStartLine] = line;
			// Rows whose key cell is absent, or every row when the key column matched no field,
			// get a null key and are kept only in the array.
			if (!string.IsNullOrEmpty(m_keyName) && key != null)
			{
				if (m_dataDic.ContainsKey(key))
				{
					throw new Exception(FormatError("Repeated main key of configuration file", key, fieldNames[0]));
				}
				m_dataDic.Add(key, line);
			}
		}
		// The array is assigned only after every row has parsed. A throw keeps the old m_dataArr,
		// but m_fieldNames and the dictionary have already been replaced by then.
		m_dataArr = dataArr;
	}

	public void Load(ConfigBase<TConfigLine> config)
	{
		// Copies another table through its exported text; this instance keeps its own m_keyName.
		Load(config.Export());
	}

	public TConfigLine GetLine(object key)
	{
		// The dictionary is null when the key name is empty, or when it has not been rebuilt after
		// deserialization.
		if (m_dataDic == null)
		{
			throw new Exception(FormatError("Construct a dictionary first"));
		}
		if (!m_dataDic.ContainsKey(key))
		{
			// An unknown key returns null; only a missing dictionary throws.
			return null;
		}
		return m_dataDic[key];
	}

	public bool HasLine(object key)
	{
		// Unlike GetLine, a missing dictionary reports false instead of throwing.
		if (m_dataDic == null)
		{
			return false;
		}
		return m_dataDic.ContainsKey(key);
	}

	/// <summary>
	/// 按主键重建字典
	/// </summary>
	public void ReBuildDic()
	{
		// Does nothing when there is no key name or no data, so any earlier dictionary stays as it
		// was.
		if (string.IsNullOrEmpty(m_keyName) || m_dataArr == null || m_dataArr.Length == 0)
		{
			return;
		}
		m_dataDic = new Dictionary<object, TConfigLine>();
		FieldInfo keyField = typeof(TConfigLine).GetField(m_keyName);
		for (int i = 0; i < m_dataArr.Length; i++)
		{
			// Reads each key by reflection from the field named m_keyName; duplicate keys throw,
			// as they do in Load.
			object key = keyField.GetValue(m_dataArr[i]);
			if (m_dataDic.ContainsKey(key))
			{
				throw new Exception(FormatError("Repeated main key of configuration file", key));
			}
			m_dataDic.Add(key, m_dataArr[i]);
		}
	}

	/// <summary>
	/// 导出为表格文本
	/// </summary>
	public string Export()
	{
		StringBuilder builder = new StringBuilder();
		FieldInfo[] fields = typeof(TConfigLine).GetFields();
		string[] fieldNames = m_fieldNames;
		// Before any Load, the header falls back to every public field, in reflection order.
		if (fieldNames == null)
		{
			fieldNames = new string[fields.Length];
			for (int i = 0; i < fieldNames.Length; i++)
			{
				fieldNames[i] = fields[i].Name;
			}
		}

		int[] columnFields = new int[fieldNames.Length];
		for (int column = 0; column < fieldNames.Length; column++)
		{
			bool matched = false;
			for (int f = 0; f < fields.Length; f++)
			{
				if (fieldNames[column] == fields[f].Name)
				{
					matched = true;
					columnFields[column] = f;
					break;
				}
			}
			if (!matched)
			{
				columnFields[column] = -1;
			}
		}

		// The output is the header, then the comment row if one exists, then one row per entry,
		// each ending in CRLF.
		AppendRow(builder, fieldNames);
		if (m_fieldComments != null)
		{
			AppendRow(builder, m_fieldComments);
		}

		for (int row = 0; row < m_dataArr.Length; row++)
		{
			string[] values = new string[fieldNames.Length];
			for (int column = 0; column < fieldNames.Length; column++)
			{
				int fieldIndex = columnFields[column];
				// A column that matches no field is written as an empty cell, so text in that
				// column is lost on a Load and Export round trip.
				if (fieldIndex == -1)
				{
					continue;
				}

				int result;
				string text;
				object value = fields[fieldIndex].GetValue(m_dataArr[row]);
				Type fieldType = fields[fieldIndex].FieldType;
				if (fieldType.IsArray)
				{
					result = ArrayToText(fieldType.GetElementType(), (Array)value, out text);
				}
				else
				{
					result = ValueToText(fieldType, value, out text);
				}

				if (result == ERROR_CODE_SUCCESS)
				{
					values[column] = text;
				}
				else if (result == ERROR_CODE_PARSE_FAILED)
				{
					throw new Exception(FormatError("Failed to convert data format", row + 1, fieldNames[column]));
				}
				else if (result == ERROR_CODE_NOT_SUPPORT_TYPE)
				{
					throw new Exception(FormatError("Unsupported data type", row + 1, fieldNames[column]));
				}
			}
			AppendRow(builder, values);
		}
		return builder.ToString();
	}

	public object Clone()
	{
		// Makes a copy of the same runtime type filled through Export text, so it holds only what
		// Export can write.
		ConfigBase<TConfigLine> config = ScriptableObject.CreateInstance(GetType()) as ConfigBase<TConfigLine>;
		config.Load(Export());
		return config;
	}

	private void AppendRow(StringBuilder builder, string[] values)
	{
		for (int i = 0; i < values.Length; i++)
		{
			if (i > 0)
			{
				builder.Append(SPLIT_FIELD);
			}
			// Null entries append nothing, which leaves an empty cell between the tabs.
			builder.Append(values[i]);
		}
		builder.Append("\r\n");
	}

	public void Clear()
	{
		// Clearing m_keyName also makes a later ReBuildDic do nothing.
		m_fieldNames = null;
		m_fieldComments = null;
		m_keyName = null;
		if (m_dataArr != null)
		{
			// The entries are nulled, but the array keeps its length.
			for (int i = 0; i < m_dataArr.Length; i++)
			{
				m_dataArr[i] = null;
			}
		}
		if (m_dataDic != null)
		{
			m_dataDic.Clear();
		}
	}

	/// <summary>
	/// 将单个字段文本转换为对应类型的值
	/// </summary>
	private static int ParseValue(Type type, string text, out object value)
	{
		// Empty text for numbers and bools gives 0 or false and still succeeds. Enum.Parse throws
		// on empty text, so an empty enum cell fails.
		bool success = true;
		if (type == TYPE_STRING)
		{
			value = text;
		}
		else if (type == TYPE_INT)
		{
			int number = 0;
			if (!string.IsNullOrEmpty(text))
			{
				success = int.TryParse(text, out number);
			}
			value = number;
		}
		else if (type == TYPE_EPT_INT)
		{
			int number = 0;
			if (!string.IsNullOrEmpty(text))
			{
				success = int.TryParse(text, out number);
			}
			EptInt eptNumber = (EptInt)number;
			value = eptNumber;
		}
		else if (type == TYPE_FLOAT)
		{
			float number = 0f;
			if (!string.IsNullOrEmpty(text))
			{
				success = float.TryParse(text, out number);
			}
			value = number;
		}
		else if (type == TYPE_EPT_FLOAT)
		{
			float number = 0f;
			if (!string.IsNullOrEmpty(text))
			{
				success = float.TryParse(text, out number);
			}
			EptFloat eptNumber = (EptFloat)number;
			value = eptNumber;
		}
		else if (type == TYPE_BOOL)
		{
			bool boolValue = false;
			if (!string.IsNullOrEmpty(text))
			{
				success = bool.TryParse(text, out boolValue);
			}
			value = boolValue;
		}
		else if (type.BaseType == TYPE_ENUM)
		{
			Enum enumValue;
			try
			{
				// The match is case-sensitive; ValueToText writes enum names as declared, so they
				// read back.
				enumValue = Enum.Parse(type, text, false) as Enum;
			}
			catch (Exception)
			{
				enumValue = null;
				success = false;
			}
			value = enumValue;
		}
		else if (type == TYPE_VECTOR2)
		{
			Vector2 vector = default(Vector2);
			if (!string.IsNullOrEmpty(text))
			{
				float number;
				// '#' is preferred and ';' is the fallback. Inside an array cell, ';' has already
				// split the elements, so each element must use '#'. For example, "1.5#2" gives
				// (1.5, 2), and three parts fail.
				char separator = SPLIT_SUB_ARRAY;
				if (text.IndexOf(SPLIT_SUB_ARRAY) == -1)
				{
					separator = SPLIT_ARRAY;
				}
				string[] parts = text.Split(separator);
				if (parts.Length == 2)
				{
					success &= float.TryParse(parts[0], out number);
					vector.x = number;
					success &= float.TryParse(parts[1], out number);
					vector.y = number;
				}
				else
				{
					success = false;
				}
			}
			value = vector;
		}
		else if (type == TYPE_VECTOR3)
		{
			Vector3 vector = default(Vector3);
			if (!string.IsNullOrEmpty(text))
			{
				char separator = SPLIT_SUB_ARRAY;
				if (text.IndexOf(SPLIT_SUB_ARRAY) == -1)
				{
					separator = SPLIT_ARRAY;
				}
				string[] parts = text.Split(separator);
				if (parts.Length == 3)
				{
					success &= float.TryParse(parts[0], out vector.x);
					success &= float.TryParse(parts[1], out vector.y);
					success &= float.TryParse(parts[2], out vector.z);
				}
				else
				{
					success = false;
				}
			}
			value = vector;
		}
		else if (type == TYPE_VECTOR3_ARRAY)
		{
			// Items are ','-separated, each written as x#y#z. An empty item stays a zero vector,
			// so "1#2#3,,4#5#6" gives three vectors with a zero in the middle. Empty text gives an
			// empty array.
			string[] items = text.Split(SPLIT_ARRAY_2);
			if (!string.IsNullOrEmpty(text) && items.Length > 0)
			{
				Vector3[] vectors = new Vector3[items.Length];
				for (int i = 0, count = items.Length; i < count; i++)
				{
					if (string.IsNullOrEmpty(items[i]))
					{
						continue;
					}
					string[] parts = items[i].Split(SPLIT_SUB_ARRAY);
					Vector3 vector = default(Vector3);
					if (parts.Length == 3)
					{
						success &= float.TryParse(parts[0], out vector.x);
						success &= float.TryParse(parts[1], out vector.y);
						success &= float.TryParse(parts[2], out vector.z);
						vectors[i] = vector;
					}
					else
					{
						success = false;
					}
				}
				value = vectors;
			}
			else
			{
				value = new Vector3[0];
			}
		}
		else if (type == TYPE_ITEM)
		{
			// The format is ID#cnt with an optional #day. Empty text gives null, not an empty
			// item.
			if (!string.IsNullOrEmpty(text))
			{
				ItemInfo item = new ItemInfo();
				char separator = SPLIT_SUB_ARRAY;
				if (text.IndexOf(SPLIT_SUB_ARRAY) == -1)
				{
					separator = SPLIT_ARRAY;
				}
				string[] parts = text.Split(separator);
				if (parts.Length >= 2)
				{
					success &= int.TryParse(parts[0], out item.ID);
					success &= int.TryParse(parts[1], out item.cnt);
					if (parts.Length > 2)
					{
						success &= float.TryParse(parts[2], out item.day);
					}
				}
				else
				{
					success = false;
				}
				value = item;
			}
			else
			{
				value = null;
			}
		}
		else if (type == TYPE_ATTR)
		{
			if (!string.IsNullOrEmpty(text))
			{
				AttrInfo attr = new AttrInfo();
				char separator = SPLIT_SUB_ARRAY;
				if (text.IndexOf(SPLIT_SUB_ARRAY) == -1)
				{
					separator = SPLIT_ARRAY;
				}
				string[] parts = text.Split(separator);
				// An AttrInfo needs exactly two parts: an int id and a float value.
				if (parts.Length == 2)
				{
					success &= int.TryParse(parts[0], out attr.id);
					success &= float.TryParse(parts[1], out attr.value);
				}
				else
				{
					success = false;
				}
				value = attr;
			}
			else
			{
				value = null;
			}
		}
		else if (type == TYPE_ROBOT)
		{
			if (!string.IsNullOrEmpty(text))
			{
				RobotInfo robot = new RobotInfo();
				char separator = SPLIT_SUB_ARRAY;
				if (text.IndexOf(SPLIT_SUB_ARRAY) == -1)
				{
					separator = SPLIT_ARRAY;
				}
				string[] parts = text.Split(separator);
				if (parts.Length == 2)
				{
					// The level part is kept as raw text; only the count is parsed.
					robot.lvl = parts[0];
					success &= int.TryParse(parts[1], out robot.num);
				}
				else
				{
					success = false;
				}
				value = robot;
			}
			else
			{
				value = null;
			}
		}
		else if (type == TYPE_ITEM_MALL_PRICE)
		{
			if (!string.IsNullOrEmpty(text))
			{
				ItemMallPrice price = new ItemMallPrice();
				char separator = SPLIT_SUB_ARRAY;
				if (text.IndexOf(SPLIT_SUB_ARRAY) == -1)
				{
					separator = SPLIT_ARRAY;
				}
				string[] parts = text.Split(separator);
				// The format is time#price with an optional money type. An empty or absent third
				// part leaves the type NONE or unset. ValueToText upper-cases the name and this
				// parse is case-sensitive, so the round trip holds for enum names declared in
				// upper case.
				if (parts.Length >= 2)
				{
					success &= float.TryParse(parts[0], out price.time);
					success &= int.TryParse(parts[1], out price.price);
					if (parts.Length > 2)
					{
						try
						{
							if (string.IsNullOrEmpty(parts[2]))
							{
								price.type = EnumMoneyType.NONE;
							}
							else
							{
								price.type = (EnumMoneyType)Enum.Parse(typeof(EnumMoneyType), parts[2], false);
							}
						}
						catch (Exception)
						{
							success = false;
							price.type = EnumMoneyType.NONE;
						}
					}
				}
				else
				{
					success = false;
				}
				value = price;
			}
			else
			{
				value = null;
			}
		}
		else if (type == TYPE_MALL_COST_DATA)
		{
			if (!string.IsNullOrEmpty(text))
			{
				MallCostData cost = new MallCostData();
				char separator = SPLIT_SUB_ARRAY;
				if (text.IndexOf(SPLIT_SUB_ARRAY) == -1)
				{
					separator = SPLIT_ARRAY;
				}
				string[] parts = text.Split(separator);
				// The money type comes first, then the price. An empty type part becomes NONE.
				if (parts.Length >= 2)
				{
					try
					{
						if (string.IsNullOrEmpty(parts[0]))
						{
							cost.moneytype = EnumMoneyType.NONE;
						}
						else
						{
							cost.moneytype = (EnumMoneyType)Enum.Parse(typeof(EnumMoneyType), parts[0], false);
						}
					}
					catch (Exception)
					{
						success = false;
						cost.moneytype = EnumMoneyType.NONE;
					}
					success &= int.TryParse(parts[1], out cost.price);
				}
				else
				{
					success = false;
				}
				value = cost;
			}
			else
			{
				value = null;
			}
		}
		else if (type == TYPE_MALL_DISCOUNT_DATA)
		{
			if (!string.IsNullOrEmpty(text))
			{
				MallDiscountData discount = new MallDiscountData();
				char separator = SPLIT_SUB_ARRAY;
				if (text.IndexOf(SPLIT_SUB_ARRAY) == -1)
				{
					separator = SPLIT_ARRAY;
				}
				string[] parts = text.Split(separator);
				// Needs at least four parts: money type, int price, and long start and end times.
				// Any parts after these are ignored.
				if (parts.Length >= 4)
				{
					try
					{
						if (string.IsNullOrEmpty(parts[0]))
						{
							discount.moneytype = EnumMoneyType.NONE;
						}
						else
						{
							discount.moneytype = (EnumMoneyType)Enum.Parse(typeof(EnumMoneyType), parts[0], false);
						}
					}
					catch (Exception)
					{
						success = false;
						discount.moneytype = EnumMoneyType.NONE;
					}
					success &= int.TryParse(parts[1], out discount.price);
					success &= long.TryParse(parts[2], out discount.startTime);
					success &= long.TryParse(parts[3], out discount.endTime);
				}
				else
				{
					success = false;
				}
				value = discount;
			}
			else
			{
				value = null;
			}
		}
		else
		{
			value = null;
			// Load and Export turn this code into an "Unsupported data type" exception.
			return ERROR_CODE_NOT_SUPPORT_TYPE;
		}

		// A partly parsed value is still returned through value, but callers discard it on
		// failure.
		if (!success)
		{
			return ERROR_CODE_PARSE_FAILED;
		}
		return ERROR_CODE_SUCCESS;
	}

	/// <summary>
	/// 将数组字段的各项文本转换为数组，嵌套数组以#分隔
	/// </summary>
	private static int ParseArray(Type elementType, string[] texts, out object value)
	{
		int result = ERROR_CODE_SUCCESS;
		Array array = Array.CreateInstance(elementType, texts.Length);
		for (int i = 0; i < array.Length; i++)
		{
			object element;
			if (elementType.IsArray)
			{
				// An element that is itself an array splits on '#', so an int[][] cell "1#2;3"
				// gives [[1,2],[3]].
				result = ParseArray(elementType.GetElementType(), string.IsNullOrEmpty(texts[i]) ? ZERO_STRINGS_ARRAY : texts[i].Split(SPLIT_SUB_ARRAY), out element);
			}
			else
			{
				result = ParseValue(elementType, texts[i], out element);
			}
			if (result != ERROR_CODE_SUCCESS)
			{
				// Stops at the first failing element; the partly filled array is returned with the
				// error code.
				break;
			}
			array.SetValue(element, i);
		}
		value = array;
		return result;
	}

	/// <summary>
	/// 将单个值转换为表格文本
	/// </summary>
	private static int ValueToText(Type type, object value, out string text)
	{
		text = null;
		if (type == TYPE_STRING)
		{
			text = (string)value;
		}
		else if (type == TYPE_INT || type == TYPE_EPT_INT)
		{
			text = value.ToString();
		}
		else if (type == TYPE_FLOAT || type == TYPE_EPT_FLOAT)
		{
			text = value.ToString();
		}
		else if (type == TYPE_BOOL)
		{
			// bool.TryParse ignores case, so TRUE and FALSE read back.
			text = (bool)value ? "TRUE" : "FALSE";
		}
		else if (type.BaseType == TYPE_ENUM)
		{
			text = value.ToString();
		}
		else if (type == TYPE_VECTOR2)
		{
			if (value != null)
			{
				Vector2 vector = (Vector2)value;
				// Parts are joined with '#', which ParseValue tries first.
				text = string.Format("{0}#{1}", vector.x, vector.y);
			}
			else
			{
				text = null;
			}
		}
		else if (type == TYPE_VECTOR3)
		{
			if (value != null)
			{
				Vector3 vector = (Vector3)value;
				text = string.Format("{0}#{1}#{2}", vector.x, vector.y, vector.z);
			}
			else
			{
				text = null;
			}
		}
		else if (type == TYPE_VECTOR3_ARRAY)
		{
			if (value != null)
			{
				Vector3[] vectors = (Vector3[])value;
				// An empty array is written as an empty cell, which ParseValue reads back as an
				// empty array.
				if (vectors == null || vectors.Length == 0)
				{
					text = null;
				}
				else
				{
					text = "";
					for (int i = 0, count = vectors.Length; i < count; i++)
					{
						if (i != 0)
						{
							text += SPLIT_ARRAY_2;
						}
						text += string.Format("{0}#{1}#{2}", vectors[i].x, vectors[i].y, vectors[i].z);
					}
				}
			}
			else
			{
				text = null;
			}
		}
		else if (type == TYPE_ITEM)
		{
			if (value != null)
			{
				ItemInfo item = (ItemInfo)value;
				// A zero day is left out, giving the two-part form that ParseValue also accepts.
				if (item.day == 0f)
				{
					text = string.Format("{0}#{1}", item.ID, item.cnt);
				}
				else
				{
					text = string.Format("{0}#{1}#{2}", item.ID, item.cnt, item.day);
				}
			}
			else
			{
				text = null;
			}
		}
		else if (type == TYPE_ATTR)
		{
			if (value != null)
			{
				AttrInfo attr = (AttrInfo)value;
				text = string.Format("{0}#{1}", attr.id, attr.value);
			}
			else
			{
				text = null;
			}
		}
		else if (type == TYPE_ROBOT)
		{
			if (value != null)
			{
				RobotInfo robot = (RobotInfo)value;
				text = string.Format("{0}#{1}", robot.lvl, robot.num);
			}
			else
			{
				text = null;
			}
		}
		else if (type == TYPE_ITEM_MALL_PRICE)
		{
			if (value != null)
			{
				ItemMallPrice price = (ItemMallPrice)value;
				if (price.type == EnumMoneyType.NONE)
				{
					text = string.Format("{0}#{1}", price.time, price.price);
				}
				else
				{
					text = string.Format("{0}#{1}#{2}", price.time, price.price, price.type.ToString().ToUpper());
				}
			}
			else
			{
				text = null;
			}
		}
		else if (type == TYPE_MALL_COST_DATA)
		{
			if (value != null)
			{
				MallCostData cost = (MallCostData)value;
				// A NONE money type writes an empty cell, which reads back as null rather than a
				// NONE instance.
				if (cost.moneytype != EnumMoneyType.NONE)
				{
					text = string.Format("{0}#{1}", cost.moneytype, cost.price);
				}
				else
				{
					text = null;
				}
			}
			else
			{
				text = null;
			}
		}
		else if (type == TYPE_MALL_DISCOUNT_DATA)
		{
			if (value != null)
			{
				MallDiscountData discount = (MallDiscountData)value;
				if (discount.moneytype != EnumMoneyType.NONE)
				{
					text = string.Format("{0}#{1}#{2}#{3}", discount.moneytype, discount.price, discount.startTime, discount.endTime);
				}
				else
				{
					// As with MallCostData, a NONE money type writes an empty cell.
					text = null;
				}
			}
			else
			{
				text = null;
			}
		}
		else
		{
			text = null;
			return ERROR_CODE_NOT_SUPPORT_TYPE;
		}
		return ERROR_CODE_SUCCESS;
	}

	/// <summary>
	/// 将数组转换为以;分隔的表格文本
	/// </summary>
	private static int ArrayToText(Type elementType, Array array, out string text)
	{
		StringBuilder builder = new StringBuilder();
		int result = ERROR_CODE_SUCCESS;
		// A null array becomes an empty cell; an empty array also gives an empty string.
		if (array == null)
		{
			text = null;
			return result;
		}
		for (int i = 0; i < array.Length; i++)
		{
			string elementText;
			result = ValueToText(elementType, array.GetValue(i), out elementText);
			if (result != ERROR_CODE_SUCCESS)
			{
				// Stops at the first element that fails, returning the text built so far with the
				// error code.
				break;
			}
			if (i > 0)
			{
				builder.Append(SPLIT_ARRAY);
			}
			builder.Append(elementText);
		}
		text = builder.ToString();
		return result;
	}

	private static string FormatError(string message, object line = null, object column = null)
	{
		// Names the row type, so the message shows which table failed, along with the line and
		// column.
		return string.Format("[Configuration] {0} \n {1} Line:{2} Column:{3}", message, typeof(TConfigLine), line, column);
	}
}
