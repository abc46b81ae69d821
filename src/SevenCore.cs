/*
 * Keeps every base-class behaviour unchanged, so all width controls stay enabled.
 */
namespace StartSize
{
    class SevenCore : StartWidthCore
    {
    }
}
