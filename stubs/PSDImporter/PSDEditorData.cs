// Stand-in for the PSD importer SDK: the import settings type named by the project's importer callbacks; no member is used.
/// <summary>
/// Settings of a PSD import; only named in the importer callback signatures.
/// </summary>
public class PSDEditorData
{
}
