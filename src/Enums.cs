/// <summary>
/// Groups the game's enumerations: rig bones, outfit and head variants, and animation event kinds.
/// </summary>
public class Enums
{
	public enum enChavBone
	{
		mixamorig_Hips,					//needs to be ROOTPOS

		mixamorig_Spine,
		mixamorig_Head,

		mixamorig_RightHand,
		mixamorig_LeftHand,

		/// <summary>
		/// Names no rig bone; a prop given this value attaches to the model's root transform
		/// instead.
		/// </summary>
		ROOTPOS
	}
	public enum enChavLegs
	{
		TrackSuit,
		Jeans
	}
	public enum enChavTop
	{
		TrackSuit,
		HoodieUp,
		HoodieDown
	}
	public enum enChavHead
	{
		HeadNone,
		HeadA,
		HeadB
	}
	public enum enAnimEventType
	{
		PropON,
		PropOFF,
		PropInstance,
		PlayAudio,
		KillChav,
		MugPed
	}
}
