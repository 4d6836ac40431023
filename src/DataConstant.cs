/*
 * Names the objective type codes 101 to 111 and the string ids of five upgrades and three goods,
 * so every part of the game uses the same values.
 */
using UnityEngine;

// Objective types and the upgrade and goods ids of the game data file.
public class DataConstant {
	/// <summary>
	/// The objective codes run without gaps from 101 to 111, one per kind of round task.
	/// </summary>
	public const int OBJECTIVE_TYPE_DISTANCE = 101;
	public const int OBJECTIVE_TYPE_COIN = 102;
	public const int OBJECTIVE_TYPE_SCORE = 103;
	public const int OBJECTIVE_TYPE_COLLECT_MAGNET = 104;
	public const int OBJECTIVE_TYPE_COLLECT_RED = 105;
	public const int OBJECTIVE_TYPE_COLLECT_GREEN = 106;
	public const int OBJECTIVE_TYPE_SCORE_WO_POWERUP = 107;
	public const int OBJECTIVE_TYPE_COIN_WO_MAGNET = 108;
	public const int OBJECTIVE_TYPE_DESTROY_BARRIER = 109;
	public const int OBJECTIVE_TYPE_THROUGH_BARRIER = 110;
	public const int OBJECTIVE_TYPE_USE_SPRINT = 111;

	public const string UPGRADE_MEGA_COIN = "upgrade_mega_coin";
	public const string UPGRADE_MAGNET = "upgrade_magnet";
	public const string UPGRADE_INVIS = "upgrade_invis";
	public const string UPGRADE_INVIN = "upgrade_invin";
	public const string UPGRADE_COIN_VALUE = "upgrade_coin_value";

	/// <summary>
	/// GameRoundInfo.AddGoods matches these goods ids by string equality, so an id spelled any
	/// other way counts toward no longest run.
	/// </summary>
	public const string GOODS_MAGNET = "goods_magnet";
	public const string GOODS_INVIN = "goods_invin";
	public const string GOODS_INVIS = "goods_invis";
}
