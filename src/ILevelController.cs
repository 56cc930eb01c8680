// Marks the scene's level controller (LevelManager); nothing is called through it.
public interface ILevelController
{
}
