/*
 * Holds a shared distance tolerance for treating sensor positions as the same spot.
 */
namespace DorvaRo
{
	public class ConstantMgr
	{
		// 在同一个位置允许的偏移，这是由于传感器有误差
		public const float error_move_distance = 0.1f;
	}
}
