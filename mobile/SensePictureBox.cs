/*
 * Shows a single picture as an item inside a SenseListControl, drawn at a fixed offset within the
 * rectangle the list assigns. SetImage converts the given image into a Bitmap held in _bitmap
 * until RemoveImage, Dispose or another SetImage frees it. When no bitmap exists, OnRender builds
 * a grey placeholder and keeps it. Once the list has set ClientRectangle, the size, enabled and
 * visibility setters drop only that placeholder and raise RequestAction so the list redraws. The
 * mouse, focus and handle callbacks do nothing.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using OpenNETCF.Drawing.Imaging;

using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;


namespace MP3TagEditor
{
    /// <summary>
    /// A list item with no children and no input handling; its size defaults to 300 square on VGA
    /// screens and 150 otherwise.
    /// </summary>
    public class SensePictureBox : SenseListControl.ISenseListItem, IDisposable
    {

        private SenseListControl.RequestActionHandler _requestActionHandler;
        public event SenseListControl.RequestActionHandler RequestAction
        {
            add { _requestActionHandler += value; }
            remove { _requestActionHandler -= value; }
        }

        private SenseListControl.RequestParentHandler _requestParentHandler;
        public event SenseListControl.RequestParentHandler RequestParent
        {
            add { _requestParentHandler += value; }
            remove { _requestParentHandler -= value; }
        }

        private int _index;
        private Rectangle _rect;
        private bool _disposed;

        private Bitmap _bitmap;
        private bool _enabled;
        private int _height;
        private bool _visible;
        private string _name;
        private object _tag;
        private int _width;

        private Point _mouseDown;
        private int _mouseMin;

        /// <summary>
        /// Empty until SetImage supplies a name, and reset to empty by RemoveImage.
        /// </summary>
        private string _imageFileName = string.Empty;
        public string ImageFileName { get { return _imageFileName; } }


        /// <summary>
        /// Fixed at construction; nothing here changes these four values afterwards.
        /// </summary>
        private int _imageWidth;
        private int _imageHeight;
        private int _imageXOffset;
        private int _imageYOffset;

        /// <summary>
        /// True only between SetImage and RemoveImage, so the setters below can tell a loaded
        /// picture from the placeholder.
        /// </summary>
        private bool _hasImage = false;
        public bool HasImage { get { return _hasImage; } }

        public SensePictureBox()
        {
            _enabled = true;
            _height = Resolution.ScreenIsVGA ? 300 : 150;
            _width = Resolution.ScreenIsVGA ? 300 : 150;
            _index = -1;
            _name = string.Empty;
            _mouseDown = new Point(-1, -1);
            _mouseMin = Resolution.ScreenIsVGA ? SenseMouse.MinimumMovement_VGA : SenseMouse.MinimumMovement_QVGA;
            _rect = Rectangle.Empty;


            // Copies Height and Width as they are now, so later changes to Width or Height don't
            // resize the placeholder.
            _imageHeight = this.Height;
            _imageWidth = this.Width;
            _imageXOffset = Resolution.ScreenIsVGA ? 90 : 45;
            _imageYOffset = Resolution.ScreenIsVGA ? 45 : 20;
            _visible = true;
        }

        public void SetImage(IBitmapImage imageBitmap, string fileName)
        {
            // Frees whatever bitmap is held, placeholder or earlier picture, before the new one
            // replaces it.
            _destroyBufferGraphics();
            _bitmap = ImageUtils.IBitmapImageToBitmap(imageBitmap);

            _imageFileName = fileName;

            _hasImage = true;

        }
        public void RemoveImage()
        {
            _destroyBufferGraphics();
            
            _imageFileName = string.Empty;

            // With the buffer already freed, the next OnRender builds the grey placeholder. A
            // handler that runs at once still sees HasImage as true, because the flag is cleared
            // only after the notification.
            _notifyRequestAction("INVALIDATE");

            _hasImage = false;

        }

        public void OnRender(Graphics g)
        {


            // With no bitmap, a grey placeholder of ImageWidth x ImageHeight is created and kept
            // in _bitmap, so later renders reuse it until something destroys the buffer. The item's
            // own area of the list is cleared first so stale pixels don't show around it.
            if (_bitmap == null)
            {
                _createBufferGraphics();
                using (SolidBrush background = new SolidBrush(SenseColors.List_Background))
                    g.FillRectangle(background, _rect);
            }

            // The bitmap is drawn at its own size, not scaled to the rectangle; on VGA with the
            // rectangle at (0, 200) it lands at (90, 245).
            g.DrawImage(_bitmap, _rect.X + _imageXOffset, _rect.Y + _imageYOffset);
        }


        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// _disposed is set even when disposing is false, so a second Dispose call skips the
        /// cleanup; with disposing false nothing is freed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _destroyBufferGraphics();
                }
            }
            _disposed = true;
        }
        #endregion
        #region Internal Event Handlers

        private void _createBufferGraphics()
        {
            // On VGA this is 300 by 300 and on other screens 150 by 150, matching the default item
            // size; the drawing surface is released as soon as the fill is done.
            _bitmap = new Bitmap(_imageWidth, _imageHeight);
            Graphics g = Graphics.FromImage(_bitmap);

            g.Clear(Color.Gray);
            g.Dispose();
        }
        private void _destroyBufferGraphics()
        {
            // Does nothing when no bitmap is held. Setting the field to null is what makes the
            // next OnRender build a placeholder.
            if (_bitmap != null)
            {
                _bitmap.Dispose();
                _bitmap = null;
            }
        }
        /// <summary>
        /// Returns the object that owns the RequestParent handler if it is a SenseListControl,
        /// otherwise null. With several subscribers, Target names only the last one added.
        /// </summary>
        private SenseListControl _requestParent()
        {
            SenseListControl parent = null;

            if (_requestParentHandler != null)
            {
                parent = _requestParentHandler.Target as SenseListControl;
            }
            return parent;
        }
        /// <summary>
        /// The action string tells the list what to refresh; with no subscribers the request is
        /// dropped.
        /// </summary>
        private void _notifyRequestAction(string action)
        {
            if (_requestActionHandler != null)
            {
                _requestActionHandler(this, new SenseListControl.RequestActionEventArgs(action));
            }
        }
        #endregion
        #region ISenseListItem Implementation
        public Rectangle ClientRectangle
        {
            get { return _rect; }
            set { _rect = value; }
        }
        /// <summary>
        /// Always reports null and ignores assignments, so the list treats this item as having no
        /// children.
        /// </summary>
        public List<SenseListControl.ISenseListItem> Children
        {
            get { return null; }
            set { }
        }
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (value != _visible)
                {
                    _visible = value;
                    // The rectangle stays empty until the list lays the item out, so changes made
                    // before that neither drop the bitmap nor ask for a redraw. Only the grey
                    // placeholder is dropped; a picture given to SetImage is kept.
                    if (!_rect.Equals(Rectangle.Empty))
                    {
                        if (!_hasImage)
                            _destroyBufferGraphics();
                        _notifyRequestAction("INVALIDATE_VISIBILITY");
                    }
                }
            }
        }
        public int Width
        {
            get { return _width; }
            set
            {
                // Only a real change counts. After layout, a placeholder is dropped so it can be
                // rebuilt, while a picture from SetImage is kept; either way the list is asked to
                // redraw.
                if (value != _width)
                {
                    _width = value;
                    if (!_rect.Equals(Rectangle.Empty))
                    {
                        if (!_hasImage)
                            _destroyBufferGraphics();
                        _notifyRequestAction("INVALIDATE");
                    }
                }
            }
        }
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        /// <summary>
        /// Follows the same rules as Width.
        /// </summary>
        public int Height
        {
            get { return _height; }
            set
            {
                if (value != _height)
                {
                    _height = value;
                    if (!_rect.Equals(Rectangle.Empty))
                    {
                        if (!_hasImage)
                            _destroyBufferGraphics();
                        _notifyRequestAction("INVALIDATE");
                    }
                }
            }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Follows the same rules as Width. Enabled doesn't affect how OnRender draws.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (value != _enabled)
                {
                    _enabled = value;
                    if (!_rect.Equals(Rectangle.Empty))
                    {
                        if (!_hasImage)
                            _destroyBufferGraphics();
                        _notifyRequestAction("INVALIDATE");
                    }
                }
            }
        }
        public int ImageHeight { get { return _imageHeight; } }
        public int ImageWidth { get { return _imageWidth; } }

        /// <summary>
        /// Returns without touching cancelScroll, so a press on the picture never stops the list
        /// from scrolling.
        /// </summary>
        public void OnMouseDown(int x, int y, ref bool cancelScroll)
        {
        }
        public void OnMouseMove(int x, int y)
        {
        }
        public void OnMouseUp(int x, int y)
        {
        }
        public void OnHandleCreated() { }
        public void OnHandleDisposed() { }
        public void OnLostFocus(int x, int y) { }
        public void OnGotFocus(int x, int y) { }
        public void OnResize() { }

        #endregion


    }
}
