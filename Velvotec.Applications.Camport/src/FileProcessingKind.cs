/*
 * Names two ways of handling a file: copying it or moving it.
 */
namespace Velvotec.Applications.Camport
{

    public enum FileProcessingKind
    {
        Copy,
        Move
    }

}
