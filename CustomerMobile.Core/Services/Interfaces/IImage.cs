namespace CustomerMobile.Core.Services.Interfaces {
    /// <summary>
    /// A receiver of the image should call FreeMemory once it is finished with it.
    /// </summary>
    public delegate void OnImageSelectedHandler(IImage image);
    public interface IImage
    {
        object GetImage();
        byte[] GetImageBytes();
        /// <summary>
        /// Frees up the memory used by this image object
        /// </summary>
        void FreeMemory();
    }
}
