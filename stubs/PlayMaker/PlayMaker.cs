// Stand-in for PlayMaker: MenuCanvas.cs only has `using HutongGames.PlayMaker;`, so an empty
// namespace does.
namespace HutongGames.PlayMaker
{
}
