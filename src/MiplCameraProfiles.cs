/*
 * Declares an empty public class with no fields or methods.
 */
namespace CyraTo;

public class MiplCameraProfiles
{
}
