// Stand-in for the PSD importer SDK: the imported image type named by the project's importer callbacks; no member is used.
/// <summary>
/// A PSD file being imported; only named in the importer callback signatures.
/// </summary>
public class PSDImage
{
}
