/*
 * Enumerates kinds of picture data; All is zero, so it is the default value.
 */
namespace DataLibrary.Pictures.Types
{
    public enum PictureDataType
    {
        All = 0,
        Thumbnail = 1,
        Classify = 2,
    }
}
