/*
 * Holds the current workspace view, which is set only by the constructor.
 */
namespace FileTransfer
{
  public class ViewHolder
  {
    public ViewHolder( IWorkspace currentView )
    {
      CurrentView = currentView;
    }

    public IWorkspace CurrentView { get; private set; }
  }
}
