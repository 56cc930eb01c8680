/// <summary>
/// Storage of one record type T in numbered save slots, with an event raised when loading finishes.
/// </summary>
public interface ISave<T>
{
	event LoadingDone onLoadingDone;
	void TriggerLoadingDoneEvent(LoadMessages errorMessage);

	void Delete(int saveNumber);
	void Save(T dataToSave, int saveNumber);
	T Load(int saveNumber);
	void SerializeProperties(T dataToSave, int saveNumber);
	T DeserializeProperties(int saveNumber);
}
