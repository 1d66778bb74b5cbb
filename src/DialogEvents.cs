namespace MapRace
{
    /// <summary>
    /// Handler shape for dialog events; the dialog is passed as sender.
    /// </summary>
    public delegate void OnDialogEvent(object sender, DialogEventArgs e);
}
