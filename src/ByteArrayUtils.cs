using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
public class ByteArrayUtils
{
}
