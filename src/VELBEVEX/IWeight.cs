/*
 * Declares the read-only integer Weight that RandomDrawing sums and draws against.
 */
namespace VELBEVEX
{
    public interface IWeight
    {
        int Weight { get; }
    }
}
