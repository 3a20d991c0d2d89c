// Stand-in for the road tool's namespace (EasyRoads3Dv3): empty, so that GamePlay's using compiles.
namespace EasyRoads3Dv3
{
}
