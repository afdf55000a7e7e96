/*
 * Declares ProgressModel, an empty class with no members or behavior.
 */
namespace Event_File_Reader_7_2
{
    class ProgressModel
    {
    }
}
