/*
 * Writes a map picture to an image file, optionally with a transparent background and a world file
 * beside it. The caller creates the dialog with the map's background colour and passes the
 * picture, file, format code and map origin through SetImage before showing it. The Save button
 * writes the file in the chosen format and, if asked, writes the world file too. On any failure
 * the error is shown and the dialog stays open.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Saves the map picture as an image file. It shows the picture first and offers a
    /// transparent background (PNG and GIF) and a world file that places the image on the map.
    /// </summary>
    public class SaveImageDialog : Form
    {
        /// <summary>
        /// This colour is made transparent when the transparency box is checked.
        /// </summary>
        private readonly Color _backColor;
        private readonly PictureBox previewPictureBox = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, Height = 220, BorderStyle = BorderStyle.FixedSingle };
        private readonly CheckBox transparentCheckBox = new CheckBox { Text = "Transparent background", AutoSize = true };
        private readonly CheckBox worldFileCheckBox = new CheckBox { Text = "Write a world file", AutoSize = true, Checked = true };
        private readonly Label fileLabel = new Label { AutoSize = true, Margin = new Padding(3, 6, 3, 3) };
        private string _fileName;
        private int _type;
        private Image _image;
        /// <summary>
        /// The map position of the picture's upper left corner, used as the first corner of the
        /// world file.
        /// </summary>
        private PointD _origin;

        public SaveImageDialog(Color backColor)
        {
            _backColor = backColor;
            DialogLayout.Dialog(this, "Save image", 440, 340);
            TableLayoutPanel table = DialogLayout.Table(this);
            DialogLayout.Row(table, "File", fileLabel);
            DialogLayout.Row(table, null, previewPictureBox);
            DialogLayout.Row(table, null, transparentCheckBox);
            DialogLayout.Row(table, null, worldFileCheckBox);
            Button saveButton = DialogLayout.Button("Save", DialogResult.OK);
            DialogLayout.Buttons(this, saveButton, DialogLayout.Button("Cancel", DialogResult.Cancel));
            saveButton.Click += saveButton_Click;
        }

        /// <summary>
        /// Sets the picture to save. type is the image type of the Save As filter: 1 PNG, 2 JPEG,
        /// 3 BMP, 4 GIF. origin is the map position of the picture's upper left corner.
        /// </summary>
        public void SetImage(string file, int type, Image img, PointD origin)
        {
            _fileName = file;
            _type = type;
            _image = img;
            _origin = origin;
            fileLabel.Text = System.IO.Path.GetFileName(file);
            previewPictureBox.Image = img;
            // Transparency is offered only for PNG (1) and GIF (4). For other types the box is
            // also cleared, so a choice made for an earlier type does not carry over.
            transparentCheckBox.Enabled = type == 1 || type == 4;
            if (!transparentCheckBox.Enabled)
                transparentCheckBox.Checked = false;
        }

        private ImageFormat Format
        {
            get
            {
                switch (_type)
                {
                    case 2: return ImageFormat.Jpeg;
                    case 3: return ImageFormat.Bmp;
                    case 4: return ImageFormat.Gif;
                    // Type 1 and any code other than 2, 3 and 4 give PNG.
                    default: return ImageFormat.Png;
                }
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Without a picture or a file name nothing is written.
            if (_image == null || string.IsNullOrEmpty(_fileName))
                return;
            try
            {
                // Transparency is applied to a copy, so the image passed to SetImage and shown in
                // the preview is unchanged.
                using (Bitmap bmp = new Bitmap(_image))
                {
                    if (transparentCheckBox.Checked)
                        bmp.MakeTransparent(_backColor);
                    bmp.Save(_fileName, Format);
                }
                if (worldFileCheckBox.Checked)
                {
                    // The lower right corner is the screen point at the picture's width and
                    // height, converted to map coordinates.
                    PointD lowerRight = ViewInterface.ToWorldCoordinates(new PointD(_image.Width, _image.Height));
                    WorldFile worldFile = new WorldFile(_origin, lowerRight, new GMap.NET.GSize(_image.Width, _image.Height), _fileName);
                    worldFile.WriteToFile();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting DialogResult to None keeps the dialog open after the error so the user
                // can try again.
                DialogResult = DialogResult.None;
            }
        }
    }
}
