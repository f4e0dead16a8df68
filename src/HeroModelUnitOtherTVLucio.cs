/// <summary>
/// 路西奥TV模型单元
/// </summary>
public class HeroModelUnitOtherTVLucio : HeroModelUnitOtherTV
{

};
