/*
 * A ContentControlBase subclass with an empty constructor that adds no members.
 */
using DevExpress.Xpf.Core;

namespace Entity.Designer
{
    public class ImageContainer : ContentControlBase
    {
        public ImageContainer()
        {
        }
    }
}
