/*
 * Lists three request kinds, numbered 0 to 2 in declaration order.
 */
namespace obnetra.Enums
{
    public enum ImportExportRequest
    {
        ImportJsonFile,
        ExportJsonFile,
        ExportDocxFile
    }
}
