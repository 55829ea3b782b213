namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO
{
    public enum SPIOOperation { Import, Export, Extract, ExtendedHelp, Update, Auto };

    public enum SPIOSourceType { Xlsx };
}
