/*
 * Defines three alarm instance attribute values, each named for an alarm creation setting.
 */
namespace _3S.ElreVia.AlarmConfigurationObjects.Utilities
{
	internal enum AlarmInstanceAttribute
	{
		AlarmCreationDisable,
		AlarmCreationDefault,
		AlarmCreationInheritanceDisable
	}
}
