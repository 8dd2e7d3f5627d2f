// Stand-in for the maker's common framework, which can't be had here.
namespace com.mivenia.framework.common.services.interfaces
{
    /// <summary>
    /// Marks a service of the business layer.
    /// </summary>
    public interface IBusinessService
    {
    }
}
