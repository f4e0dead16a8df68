/*
 * Mail category table: each DispName lists the reasons its read-all action includes.
 */
using UnityEngine;

/// <summary>
/// 邮件分类
/// </summary>
public class ConfigMailClassificationLine
{
    public string DispName;
	public int[] ReadAllMailIncludeReason;
}
public class ConfigMailClassification : ConfigBase<ConfigMailClassificationLine>
{
    private ConfigMailClassification() : base("DispName") { }
}
