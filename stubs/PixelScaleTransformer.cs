// Stand-in for the shared utility library's view helper, written from this program's calls.
using System.Windows;
using System.Windows.Media;

namespace Solvimex.Utility.View.Misc
{
    /// <summary>
    /// Converts between WPF units and device pixels with the visual's current presentation source;
    /// the identity while the visual has none.
    /// </summary>
    public class PixelScaleTransformer
    {
        private readonly Visual _visual;

        public PixelScaleTransformer(Visual visual)
        {
            _visual = visual;
        }

        public Point WpfToDevice(Point point)
        {
            PresentationSource source = PresentationSource.FromVisual(_visual);
            return source?.CompositionTarget == null ? point : source.CompositionTarget.TransformToDevice.Transform(point);
        }

        public Point DeviceToWpf(Point point)
        {
            PresentationSource source = PresentationSource.FromVisual(_visual);
            return source?.CompositionTarget == null ? point : source.CompositionTarget.TransformFromDevice.Transform(point);
        }
    }
}
