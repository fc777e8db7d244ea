// Stand-in for a Ferr2D type (not Ferr2D): an empty shell for the name src/Ferr/Interfaces.cs uses.
namespace Ferr
{
    public interface IBlendPaintType
    {
    }
}
