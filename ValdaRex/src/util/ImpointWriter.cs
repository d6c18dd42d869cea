/*
 * Output writer with caption, per-SkLayerProperty content and tail steps; the tail takes a file
 * path.
 */
using ValdaRex.model;
namespace ValdaRex.util
{
    public interface ImpointWriter
    {
        void WriteCaption();
        void WriteConetent(SkLayerProperty sp);
        void WriteTail(string pathFileName);
    }
}
