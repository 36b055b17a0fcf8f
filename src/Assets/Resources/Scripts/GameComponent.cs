/*
 * Declares an interface whose sole member is a parameterless GameOver method.
 */
namespace Assets.Resources.Scripts
{
    public interface GameComponent
    {
        void GameOver();
    }
}
