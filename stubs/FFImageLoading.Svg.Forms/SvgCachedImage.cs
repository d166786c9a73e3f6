// Stand-in for FFImageLoading.Svg.Forms, a renderer that is not served here: the image view and
// the source of an embedded SVG. Nothing draws them.
using System.Reflection;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
	public class SvgCachedImage : Image
	{
	}

	public static class SvgImageSource
	{
		public static ImageSource FromResource(string resource, Assembly resolvingAssembly)
		{
			return ImageSource.FromResource(resource, resolvingAssembly);
		}
	}
}
