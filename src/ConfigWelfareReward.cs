/*
 * Table of ConfigWelfareRewardLine rows keyed by ID, with a private constructor.
 */
using UnityEngine;
using System.Xml.Serialization;

public class ConfigWelfareReward : ConfigBase<ConfigWelfareRewardLine>
{
    private ConfigWelfareReward() : base("ID") { }

}
