/*
 * Enumerates recording kinds; EventRec is zero, so it is the default value.
 */
namespace DataLibrary.Pictures.Types
{
    public enum RecType
    {
        EventRec = 0,
        MovieRec = 1,
        Yohin14Rec = 2,
    }
}
