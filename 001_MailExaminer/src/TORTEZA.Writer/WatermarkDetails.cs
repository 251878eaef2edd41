/*
 * Position numbers nine grid cells from 1 to 9, row by row, so no position is zero.
 * WatermarkDetails holds the watermark settings, and its position defaults to CENTER, which is 5.
 */
namespace TORTEZA.Writer
{
    public enum Position
    {
        TOP_LEFT=1,
        TOP_MIDDLE,
        TOP_RIGHT,
        MIDDLE_LEFT,
        CENTER,
        MIDDLE_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_MIDDLE,
        BOTTOM_RIGHT
    }
  public  class WatermarkDetails
  {
    public string sourcePath;
    public string destinationPath;
    public string ImagePath;
    public Position position = Position.CENTER;
    public float imageOpacity;
    public bool scaleTofit;
    public int X_Position;
    public int Y_Position;
  }
}
