/*
 * Declares a class whose only constructor takes no arguments and does nothing.
 */
namespace DentedPixel {
public class LeanDummy
{
    public LeanDummy () {
    }
}

}
