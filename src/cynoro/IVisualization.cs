/*
 * A contract for anything that can be shown, hidden and rendered.
 */
namespace cynoro
{
  public interface IVisualization
  {
    void show();
    void hide();
    void render();
  }
}
