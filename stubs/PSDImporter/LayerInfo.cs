// Stand-in for the PSD importer SDK: the layer type named by the project's importer callbacks; no member is used.
/// <summary>
/// One layer of a PSD file; only named in the importer callback signatures.
/// </summary>
public class LayerInfo
{
}
