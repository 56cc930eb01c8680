/// <summary>
/// Meets the cloud-save contract without storing anything: CloudSave ignores its data, CloudLoad
/// returns the default value, and the event fires only through TriggerCloudLoadingDoneEvent.
/// </summary>
public class CloudSaveManager : ICloudSave<GeneralProperties>
{
	public event CloudLoadingDone onCloudLoadingDone;
	public void TriggerCloudLoadingDoneEvent(LoadMessages errorMessage)
	{
		
		if (onCloudLoadingDone != null)
		{
			onCloudLoadingDone(errorMessage);
		}
	}
	
	public void CloudSave(GeneralProperties dataToSave)
	{
	}
	
	public GeneralProperties CloudLoad()
	{
		return default(GeneralProperties);
	}
}
