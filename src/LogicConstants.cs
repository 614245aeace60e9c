/*
 * Total stage count and stages per selection page, read by GameManager's next-stage and page
 * logic.
 */
using UnityEngine;

public class	LogicConstants
{
	public static int kMaxStage = 100;
	public static int kNumStageInPage = 25;
}
