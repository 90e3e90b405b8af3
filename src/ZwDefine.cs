/*
 * Enums for which customization files a call covers and how a save attempt ended.
 */
namespace SollaTro
{
    public enum eCuixType
    {
        kAll = 0,
        kMainCui,
        kPartialCui
    }

    public enum eCuixSave
    {
        kComplete = 0,
        kFileAlreadyExist,
        kAccessDenied,
        kInvalidPath,
        kNoDatabase,
        kUnkownError
    }
}
