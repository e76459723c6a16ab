namespace MelvaVex.OpenFileDialogEx
{
  #region Using Directives
  using System.Windows.Forms;
  #endregion

  /// <summary>
  /// An extension of the MenuItem class that handles strong-typed tags.
  /// </summary>
  /// <typeparam name="T">The type of the Tag.</typeparam>
  internal class MenuItemWithTag<T> : MenuItem
  {
    /// <summary>
    /// Holds the typed value. The getter returns it without a cast, and it stays default(T) until
    /// set.
    /// </summary>
    private T tag;

    /// <summary>
    /// Gets or sets the tag.
    /// </summary>
    /// <value>The tag.</value>
    public T Tag
    {
      get
      {
        return this.tag;
      }

      set
      {
        this.tag = value;
      }
    }
  }
}
