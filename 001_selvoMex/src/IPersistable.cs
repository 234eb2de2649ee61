/*
 * Declares how an object saves, loads and deletes keyed data via a LoadSaveController.
 */
namespace selvoMex
{

public interface IPersistable
{
	void Save(LoadSaveController controller, string key);
	void Load(LoadSaveController controller, string key);
	void DeleteSaveData(LoadSaveController controller, string key);
	void DisablePersistence(LoadSaveController controller);
}

}
