/*
 * Adds nothing to BaseCamera; it is a separate camera type with no behaviour of its own.
 */
namespace framework.gameframework.actors.camera
{
    public class StaticCamera : BaseCamera
    {
    }
}
