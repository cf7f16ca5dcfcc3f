/*
 * Wraps a URL string that can be replaced after construction. Null is accepted.
 */
namespace FileTransfer
{
  public class ServiceUrl
  {
    private string _url = null;

    public ServiceUrl( string url )
    {
      Url = url;
    }

    public string Url
    {
      get
      {
        return _url;
      }
      set
      {
        _url = value;
      }
    }
  }
}
