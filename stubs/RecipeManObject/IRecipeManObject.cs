// Stand-in for the host IDE platform: the recipe manager object.

namespace _3S.ElreVia.RecipeManObject
{
    public interface IRecipeManObject
    {
    }
}
