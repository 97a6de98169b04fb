// Stand-in for the Pixelplacement package: the scripts only name its namespace in a using line.
namespace Pixelplacement { }
