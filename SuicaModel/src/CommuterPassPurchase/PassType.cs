/*
 * Commuter pass kinds with implicit values in declaration order, starting at CommuterPass = 0, so
 * inserting a member shifts every later value.
 */
namespace Suica.Model.CommuterPassPurchase
{
	public enum PassType
	{
		CommuterPass,
		GreenPass,
		BulletPass,
		StudentPass,
		StudentBulletPass,
		OffpeakCommuterPass,
		JuniorHighSchoolStudentPass,
		HighSchoolStudentPass,
		CommuterPassDoubleSection,
		GreenPassDoubleSection,
		BulletPassDoubleSection,
		StudentPassDoubleSection,
		StudentCommuterPass,
		StudentBulletPassDoubleSection,
		OffpeakCommuterPassDoubleSection,
		JuniorHighSchoolStudentPassDoubleSection,
		HighSchoolStudentPassDoubleSection,
		JuniorHighSchoolStudentCommuterPass,
		HighSchoolStudentCommuterPass
	}
}
