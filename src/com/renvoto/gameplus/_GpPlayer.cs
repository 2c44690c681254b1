/*
 * Player record built from parsed message fields, with photo loading delegated to the
 * ImageManager. getIsViewer compares the stored id with the signed-in viewer's id from Gameplus
 * auth. It returns false when auth or the viewer is missing. Both photo methods share loadPhoto,
 * which picks the URI and builds the flags.
 */
using Framework.imageManager;

using com.renvoto.gameplus.social;

namespace com.renvoto.gameplus
{
    public class _GpPlayer : IGpPlayer
    {
        string id;
        string name;
        string fnPhoto;
        string uriPhotoSmall;
        string uriPhotoBig;


        public _GpPlayer(string _id, string _name, string _fnPhoto, string _uriPhotoSmall, string _uriPhotoBig)
        {
            id = _id;
            name = _name;
            fnPhoto = _fnPhoto;
            uriPhotoSmall = _uriPhotoSmall;
            uriPhotoBig = _uriPhotoBig;
        }


        string IGpPlayer.getId()
        {
            return id;
        }


        string IGpPlayer.getDisplayName()
        {
            return name;
        }


        bool IGpPlayer.getIsViewer()
        {
            IGpAuth gpAuth = Gameplus.getAuth();

            if (gpAuth != null && 
                gpAuth.getViewer() != null && 
                gpAuth.getViewer().getId() == this.id)
                return true;

            return false;
        }


        void IGpPlayer.loadPhotoSmall(IGpPlayerPhotoLoaded callback)
        {
            loadPhoto(true, callback);
        }


        void IGpPlayer.loadPhotoBig(IGpPlayerPhotoLoaded callback)
        {
            loadPhoto(false, callback);
        }



        private void loadPhoto(bool bSmall, IGpPlayerPhotoLoaded callback)
        {
            // Flags start with bit 4096, add 1 for a small photo or 2 for a big one, and add 16
            // when this player is the viewer. A small viewer photo gives 4096 | 1 | 16 = 4113; a
            // big photo of another player gives 4098.
            int flags = 4096 | (bSmall ? 1 : 2);

            if (((IGpPlayer)this).getIsViewer())
                flags |= 16;

            // fnPhoto goes in the file-name slot, and this player is passed along with the
            // callback.
            ImageManager.get().loadImage<IGpPlayer>(id, fnPhoto, bSmall ? uriPhotoSmall : uriPhotoBig, flags, callback, this);

        }
    }
}
