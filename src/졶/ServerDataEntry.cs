/*
 * Holds four integers and one string, each behind a Get/Set method pair that does no checks. Until
 * set, the integers read 0 and the text reads null.
 */
namespace 졶
{
	internal class ServerDataEntry
	{
		private int value1;

		private int value2;

		private int value3;

		private int value4;

		private string text;

		public int GetValue1()
		{
			return value1;
		}

		public void SetValue1(int value)
		{
			value1 = value;
		}

		public int GetValue2()
		{
			return value2;
		}

		public void SetValue2(int value)
		{
			value2 = value;
		}

		public int GetValue3()
		{
			return value3;
		}

		public void SetValue3(int value)
		{
			value3 = value;
		}

		public int GetValue4()
		{
			return value4;
		}

		public void SetValue4(int value)
		{
			value4 = value;
		}

		public string GetText()
		{
			return text;
		}

		public void SetText(string value)
		{
			text = value;
		}
	}
}
