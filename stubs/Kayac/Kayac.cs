// Stand-in for the Kayac library: MenuCanvas.cs only has `using Kayac;`, so an empty namespace does.
namespace Kayac
{
}
