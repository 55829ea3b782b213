/*
 * Declares the operation choices and the source types, Excel alone.
 */
namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO
{
    public enum SPIOOperation { Import, Export, Extract, ExtendedHelp, Update, Auto, Undefined };

    public enum SPIOSourceType { Excel };
}
