/*
 * Base AutoMapper profile with generic helpers so derived profiles can register maps by type
 * arguments alone. SetCreateMap adds the reverse direction only when asked, and SetCreateMapToMe
 * maps a type onto itself.
 */
using AutoMapper;

namespace Welledex.FinancialTools.CoreInterface.Config;

public class AutoMapperConfigProfile : Profile
{
    public void SetCreateMap<T1, T2>(bool ReverseMap = false)
    {
        if (ReverseMap)
            CreateMap<T1, T2>().ReverseMap();
        else
            CreateMap<T1, T2>();
    }
    public void SetCreateMapToMe<T>() where T : class
    {
        CreateMap<T, T>();
    }
    public void SetCreateMapEntityAndViewModel<TEntity, TViewModel>() where TEntity : class where TViewModel : class
    {
        // Maps in both directions and limits nested mapping to five levels, which stops recursion
        // on self-referencing object graphs.
        CreateMap<TEntity, TViewModel>().ReverseMap().MaxDepth(5);
    }
}
