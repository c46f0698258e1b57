/*
 * Declares an updater whose PerformUpdate performs the update and whose TargetVersion reports the
 * EAlarmStorageVersions value it targets.
 */
namespace _3S.ElreVia.AlarmConfigurationObjects.StorageUpdater
{
	interface IAlarmStorageUpdater
	{
		void PerformUpdate();
		EAlarmStorageVersions TargetVersion {get;}

	}
}
