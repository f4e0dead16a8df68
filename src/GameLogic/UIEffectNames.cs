/*
 * Holds only public const string fields, so every use is compiled in as a literal. Each value
 * matches its field name, apart from one whose value contains parentheses.
 */
namespace GameLogic;

internal class UIEffectNames
{
	public const string UI4_xuanquyingxiong01 = "UI4_xuanquyingxiong01";

	public const string UI4_xuanquyingxiong02 = "UI4_xuanquyingxiong02";

	public const string UI_jisha_1 = "UI_jisha_1";

	public const string UI_jisha_2 = "UI_jisha_2";

	public const string UI_jisha_3 = "UI_jisha_3";

	public const string UI_jisha_4 = "UI_jisha_4";

	public const string UI_jisha_5 = "UI_jisha_5";

	public const string UI_jisha_6 = "UI_jisha_6";

	public const string UI_jisha_chaoshen = "UI_jisha_chaoshen";

	public const string UI_jisha_baotou = "UI_jisha_baotou";

	public const string UI_jisha_huangjinbaotou = "UI_jisha_huangjinbaotou";

	public const string UI_wuqiyulan = "UI_wuqiyulan";

	public const string UI_shouchong = "UI_shouchong";

	public const string UI_denglujiemian = "UI_denglujiemian";

	public const string UI_denglujiemian_qian = "UI_denglujiemian_qian";

	public const string UI_denglujiemian_hou = "UI_denglujiemian_hou";

	public const string UI_denglujiemian_qiang = "UI_denglujiemian_qiang";

	public const string UI_denglujiemian_xian = "UI_denglujiemian_xian";

	public const string UI_dianji_dengluyouxi = "UI_dianji_dengluyouxi";

	public const string UI_dianji = "UI_dianji";

	public const string UI_jinqian = "UI_jinqian";

	public const string UI_zuanshi = "UI_zuanshi";

	public const string UI_rongyu = "UI_rongyu";

	public const string UI_zhujiemian_huoxing = "UI_zhujiemian_huoxing";

	public const string UI_zhuyeliuguang = "UI_zhuyeliuguang";

	public const string UI_shangcheng = "UI_shangcheng";

	public const string UI_youximoshi = "UI_youximoshi";

	public const string UI_youximoshi_chuangguan_1 = "UI_youximoshi_chuangguan_1";

	public const string UI_youximoshi_chuangguan_2 = "UI_youximoshi_chuangguan_2";

	public const string UI_youximoshi_chuangguan_xin = "UI_youximoshi_chuangguan_xin";

	public const string UI_youximoshi_duizhan_1 = "UI_youximoshi_duizhan_1";

	public const string UI_youximoshi_duizhan_2 = "UI_youximoshi_duizhan_2";

	public const string UI_youximoshi_duizhan_xin = "UI_youximoshi_duizhan_xin";

	public const string UI_youximoshi_zhanduiliansai = "UI_youximoshi_zhanduiliansai";

	public const string UI_youximoshi_paiwei_1 = "UI_youximoshi_paiwei_1";

	public const string UI_youximoshi_paiwei_2 = "UI_youximoshi_paiwei_2";

	public const string UI_youximoshi_paiwei_xin = "UI_youximoshi_paiwei_xin";

	public const string UI_zhuye_kapai_01 = "UI_zhuye_kapai_01";

	public const string UI_denglujiangli = "UI_denglujiangli";

	public const string UI_fangjianbeijing = "UI_fangjianbeijing";

	public const string UI_zhujiemian_shengdan_xuehua = "UI_zhujiemian_shengdan_xuehua";

	public const string UI_qiandao_lingjiang = "UI_qiandao_lingjiang";

	public const string UI_youxiguanqia = "UI_youxiguanqia";

	public const string UI_youxiguanqia_liuguang = "UI_youxiguanqia_liuguang";

	public const string UI_youxiguanqia_lv = "UI_youxiguanqia_lv";

	public const string UI_qiangxieshengji = "UI_qiangxieshengji";

	public const string UI_qiangxiejinjie = "UI_qiangxiejinjie";

	public const string UI_qiangxiejinjie_xiangqian = "UI_qiangxiejinjie_xiangqian";

	public const string UI_qiangxietujian = "UI_qiangxietujian";

	public const string UI_qiangxietujian_lengqi = "UI_qiangxietujian_lengqi";

	public const string UI_xiangqiancao = "UI_xiangqiancao";

	public const string UI_peijianku = "UI_peijianku";

	public const string UI_xiangqiancao_1 = "UI_xiangqiancao_1";

	public const string UI_xiangqiancao_2 = "UI_xiangqiancao_2";

	public const string UI_xiangqiancao_3 = "UI_xiangqiancao_3";

	public const string UI_juexing01 = "UI_juexing01";

	public const string UI_juexing02 = "UI_juexing02";

	public const string UI_juexingchenggong = "UI_juexingchenggong";

	public const string UI_juexingshibai = "UI_juexingshibai";

	public const string UI_duihuan = "UI_duihuan";

	public const string UI_tishiyu_diguang = "UI_tishiyu_diguang";

	public const string UI_jianglifanbei_1 = "UI_jianglifanbei_1";

	public const string UI_jianglifanbei_2 = "UI_jianglifanbei_2";

	public const string UI_gongxinihuode = "UI_gongxinihuode";

	public const string UI_huihekaishi = "UI_huihekaishi";

	public const string UI_huihepingju = "UI_huihepingju";

	public const string UI_huiheshengli = "UI_huiheshengli";

	public const string UI_huiheshibai = "UI_huiheshibai";

	public const string UI_survival_roundwin = "UI_survival_roundwin";

	public const string UI_zhandoukaishi = "UI_zhandoukaishi";

	public const string UI_zhandoujieshu = "UI_zhandoujieshu";

	public const string UI_zhandoushengli = "UI_zhandoushengli";

	public const string UI_zhandoushibai = "UI_zhandoushibai";

	public const string UI_renleishengli = "UI_renleishengli";

	public const string UI_shenghuatishengli = "UI_shenghuatishengli";

	public const string UI_qiangwangzhiwang = "UI_qiangwangzhiwang";

	public const string UI_maomaofangshengli = "UI_maomaofangshengli";

	public const string UI_chongzhi = "UI_chongzhi";

	public const string UI_kuaisukaishi = "UI_kuaisukaishi";

	public const string UI_choujiang_1 = "UI_choujiang_1";

	public const string UI_choujiang_2 = "UI_choujiang_2";

	/// <summary>
	/// Declaration order has no effect on constants, so 5 sitting before 3 changes nothing.
	/// </summary>
	public const string UI_choujiang_5 = "UI_choujiang_5";

	public const string UI_choujiang_3 = "UI_choujiang_3";

	public const string UI_choujiang_4_01_da = "UI_choujiang_4_01_da";

	public const string UI_choujiang_4_02_da = "UI_choujiang_4_02_da";

	public const string UI_choujiang_kapai = "UI_choujiang_kapai";

	public const string UI_choujiang_6 = "UI_choujiang_6";

	public const string UI_choujiang_7 = "UI_choujiang_7";

	public const string UI_choujiang_shilianchou = "UI_choujiang_shilianchou";

	/// <summary>
	/// An identifier cannot contain "(", so the field name ends in "_nowuqi" while the value keeps
	/// "(nowuqi)". Anything matching by string must use the value.
	/// </summary>
	public const string UI_shouchong_gongxinihuodekuxuanwuqi_nowuqi = "UI_shouchong_gongxinihuodekuxuanwuqi(nowuqi)";

	public const string UI_shouchong_gongxinihuodekuxuanwuqi = "UI_shouchong_gongxinihuodekuxuanwuqi";

	public const string UI_shouchong_zhuye = "UI_shouchong_zhuye";

	public const string UI4_yingxiongdengjitisheng = "UI4_yingxiongdengjitisheng";

	public const string UI_chongzhi_gongxinichengweihuiyuan = "UI_chongzhi_gongxinichengweihuiyuan";

	public const string UI_chongzhi_gongxinichengweizunguihuiyuan = "UI_chongzhi_gongxinichengweizunguihuiyuan";

	public const string UI_choujiang_xiangzi_1 = "UI_choujiang_xiangzi_1";

	public const string UI_choujiang_xiangzi = "UI_choujiang_xiangzi";

	public const string UI_zhanduirenwulingqu = "UI_zhanduirenwulingqu";

	public const string UI_datouwang_jindutiao = "UI_datouwang_jindutiao";

	public const string UI_pvevp_jindutiao = "UI_pvevp_jindutiao";

	public const string UI_junhuoku_xuli = "UI_junhuoku_xuli";

	public const string UI_junhuoku_zhongjian = "UI_junhuoku_zhongjian";

	public const string UI_jiaxue_MP = "UI_jiaxue_MP";

	public const string UI_jiesuan_shanguang = "UI_jiesuan_shanguang";

	public const string UI4_jiesuanjiemian = "UI4_jiesuanjiemian";

	public const string UI4_chengzhanglicheng = "UI4_chengzhanglicheng";

	/// <summary>
	/// This one and "laser" lack the UI prefix, but they are used the same way as the others.
	/// </summary>
	public const string duomaomao_xiaosan = "duomaomao_xiaosan";

	public const string baozha_siwang_tongyong = "baozha_siwang_tongyong";

	public const string UI_wanjiashengji = "UI_wanjiashengji";

	public const string UI_wanjiashengji_diguang = "UI_wanjiashengji_diguang";

	public const string UI_wanjiashengji_suipian = "UI_wanjiashengji_suipian";

	public const string UI_wanjiashengji_biankuang_liuguang = "UI_wanjiashengji_biankuang_liuguang";

	public const string UI_junxianshengji01 = "UI_junxianshengji01";

	public const string UI_GanRanShiBai = "UI_GanRanShiBai";

	public const string UI_gongxidachengchengjiu = "UI_gongxidachengchengjiu";

	public const string UI_shubiao01 = "UI_shubiao01";

	public const string UI_shubiao02 = "UI_shubiao02";

	public const string UI_juntuanshilifenbu = "UI_juntuanshilifenbu";

	public const string UI_yujing = "UI_yujing";

	public const string UI_wanjiatouxiangkuang = "UI_wanjiatouxiangkuang";

	public const string UI_wanjiatouxiangkuang_xiao = "UI_wanjiatouxiangkuang_xiao";

	public const string laser = "laser";

	public const string UI_zhujiemian_01 = "UI_zhujiemian_01";

	public const string UI_renwushengji = "UI_renwushengji";

	public const string UI2_xinpian_qianghuachenggong = "UI2_xinpian_qianghuachenggong";

	public const string UI2_xinpian_qianghuashibai = "UI2_xinpian_qianghuashibai";

	public const string UI4_dixueliang_hei = "UI4_dixueliang_hei";

	public const string UI_mubiaodian1 = "UI_mubiaodian1";

	public const string UI_mubiaodian = "UI_mubiaodian";

	public const string UI4_paiweisaijiangli_beijing = "UI4_paiweisaijiangli_beijing";

	public const string UI4_guanzhufuli = "UI4_guanzhufuli";

	public const string UI4_shouchong_1 = "UI4_shouchong_1";
}
