/*
 * Exports the symbols selected in the print manager to a PDF, one symbol per frame. Each symbol is
 * drawn onto SymbolObject, and a region at the screen centre is captured once the frame has
 * rendered. The capture is placed in a grid whose size comes from UIPrintSize. Update drives the
 * loop through two flags: one sets up the next symbol, and the other starts the capture coroutine.
 * That coroutine either raises the draw flag again or saves the document under a free file name
 * and opens it. Canvas stays hidden during the run so that only the symbol is captured.
 */
using System.Collections.Generic;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;
using System.Collections;
using PdfSharp.Pdf.IO;

public class UIPrintSelected : MonoBehaviour
{
    static private UIPrintSelected _instance = null;
    public GameObject Canvas;
    public GameObject SymbolObject;
    public GameObject ExportResultDialog;

    private List<Model.Symbol.BaseSymbol> _symbolsExport;
    private UIPrintSize _printSize;
    /// <summary>
    /// _exportIndex counts the symbols drawn so far; _exportOnPageIndex is the slot on the current
    /// page.
    /// </summary>
    private int _exportIndex;
    private int _exportOnPageIndex;
    private bool _drawExportSymbolFlag = false;
    private bool _takeExportSymbolScreenShotFlag = false;

    private PdfSharp.Drawing.XGraphics _gfx;
    private PdfSharp.Pdf.PdfDocument _document;

    private static string numberPattern = " ({0})";
    private int _pageIndex = 1;
    /// <summary>
    /// One wait object reused for every capture.
    /// </summary>
    private WaitForEndOfFrame _frameEnd = new WaitForEndOfFrame();
    /// <summary>
    /// Capture texture, created once and reused for every symbol.
    /// </summary>
    private Texture2D _symbolTexture;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {
        // The else-if makes drawing and capturing start in different frames, so the symbol has
        // been laid out by the time it is read back.
        if (_drawExportSymbolFlag)
        {
            _drawExportSymbolFlag = false;
            _drawExportSymbol();
        }
        else if (_takeExportSymbolScreenShotFlag)
        {
            _takeExportSymbolScreenShotFlag = false;
            StartCoroutine(_takeExportSymbolScreenShotPDF());
        }
    }

    public void TriggerExportS()
    {
        Debug.Log("TriggerExport size S");
        TriggerExport(UIPrintSizeFactory.getS());
    }

    public void TriggerExportM()
    {
        Debug.Log("TriggerExport size M");
        TriggerExport(UIPrintSizeFactory.getM());
    }

    public void TriggerExportL()
    {
        Debug.Log("TriggerExport size L");
        TriggerExport(UIPrintSizeFactory.getL());
    }

    public void TriggerExportXL()
    {
        Debug.Log("TriggerExport size XL");
        TriggerExport(UIPrintSizeFactory.getXL());
    }

        private void TriggerExport(UIPrintSize printSize)
        {
            _symbolsExport = UIPanelPrintManage.GetSelected();

            // With no selection, no document is made and the canvas stays visible.
            if (_symbolsExport == null || _symbolsExport.Count() == 0)
            {
                return;
            }

            _printSize = printSize;

            _exportIndex = 0;
            _exportOnPageIndex = 0;
            _pageIndex = 1;
            _document = new PdfDocument();

            Canvas.SetActive(false);
            
            _drawExportSymbolFlag = true;
        }

    private void _endExportPdf()
    {
        // Existing files are not overwritten; a number is added before the extension instead, as
        // in "name (1).pdf".
        string fileName = Path.Combine(Application.persistentDataPath, "AuKid-Karty.pdf");
        fileName = NextAvailableFilename(fileName);
        _document.Save(fileName);

        Application.OpenURL(fileName);

        Canvas.SetActive(true);
    }

    private void saveImage(byte[] pngBytes, string fileName)
    {
    }

    private void _drawExportSymbol()
    {
        Image[] imgs = SymbolObject.GetComponentsInChildren<Image>();

        // Post-increment: after symbol k is drawn, _exportIndex is k+1, which the capture step
        // uses to detect a new page.
        Model.Symbol.BaseSymbol symbol = _symbolsExport[_exportIndex++];

        Color color;
        foreach (Image img in imgs)
        {
            // Child images are matched by name. Background takes Color2; mask takes Color1 and
            // Image1; foreground takes Image2.
            switch (img.name)
            {
                case "background":
                    ColorUtility.TryParseHtmlString(symbol.Color2, out color);
                    img.color= color;
                    break;
                case "mask":
                    ColorUtility.TryParseHtmlString(symbol.Color1, out color);
                    img.color = color;
                    img.sprite = GetSymbolSprite(symbol.Image1, symbol.IsCustom);
                    break;
                case "foreground":
                    img.sprite = GetSymbolSprite(symbol.Image2, symbol.IsCustom);
                    break;
            }
        }

        SymbolObject.GetComponentInChildren<Text>().text = symbol.Name.ToUpper();
        
        _takeExportSymbolScreenShotFlag = true;
    }

    private Sprite GetSymbolSprite(string imageName, bool isCustom)
    {
        // Custom pictures come only from their file. Built-in symbols fall back to a sprite in
        // Resources/Symbols when no file exists. Otherwise null is returned.
        string filename;
        if (isCustom)
        {
            filename = DrawingService.GetCustomPicturePath(imageName);
        }
        else
        {
            filename = DrawingService.GetSymbolPath(imageName);
        }

        if (File.Exists(filename))
        {
            return TextureSprite.LoadSpriteFromPath(filename);
        }
        else
        {
            if (!isCustom)
            {
                return Resources.Load<Sprite>("Symbols/" + imageName);
            }
        }

        return null;
    }

    private Texture2D _getScreenShot()
    {
        // A fixed 300x400 pixel block centred on the screen is read, which matches the 0.75
        // width-to-height ratio of the PDF cells.
        int width = 300;
        int height = 400;

        if (_symbolTexture == null)
        {
            _symbolTexture = new Texture2D(width, height, TextureFormat.RGBA32, true);
        }
        _symbolTexture.ReadPixels(new Rect(Screen.width / 2 - width / 2, Screen.height / 2 - height / 2, width, height), 0, 0);

        _symbolTexture.Apply();

        return _symbolTexture;
    }

    private IEnumerator _takeExportSymbolScreenShotPDF()
    {
        yield return _frameEnd;

        // A page is added whenever (_exportIndex-1) is a multiple of the page count. For example,
        // with size M (9 per page) symbols 1 to 9 share page one, and the tenth symbol, with
        // _exportIndex 10, opens a second page.
        if (((_exportIndex - 1) % _printSize.getCountOnPage()) == 0)
        {
            PdfPage page = _document.AddPage();
            _gfx = XGraphics.FromPdfPage(page);

            _exportOnPageIndex = 0;
        }

        // Cell sizes are computed from the size of the first page.
        double pw = _document.Pages[0].Width.Value;
        double ph = _document.Pages[0].Height.Value;

        _symbolTexture = _getScreenShot();

        var bytes = _symbolTexture.EncodeToPNG();
        var stream = new MemoryStream();
        //writing the buffer to the stream
        stream.Write(bytes, 0, bytes.Length);
        stream.Flush();
        
        XImage img = XImage.FromStream(stream);
        int margin = 14;
        int spacing = 10;
        // The page width, less one margin and one spacing per column, is split across the columns,
        // and the height keeps a 3:4 ratio. For example, on a 595-point wide page with 3 per row,
        // (595-14-30)/3 gives 183 wide and 244 high.
        int width = (int)((pw - margin - _printSize.getCountOnRow() * spacing) / _printSize.getCountOnRow());
        int height = (int)(width  / 0.75);

        // Slot n sits at column n % countOnRow and row n / countOnRow, and each step adds the cell
        // size plus spacing. So slot 4 with 3 per row lands at x = 14+183+10 = 207 and y =
        // 14+244+10 = 268.
        int x = margin + (_exportOnPageIndex % _printSize.getCountOnRow()) * width + (_exportOnPageIndex % _printSize.getCountOnRow()) * spacing;
        int y = margin + (_exportOnPageIndex / _printSize.getCountOnRow()) * height + (_exportOnPageIndex / _printSize.getCountOnRow()) * spacing;

        _gfx.DrawImage(img, x, y, width, height);

        stream.Close();

        // After the last symbol the document is saved; otherwise the next symbol is drawn in the
        // following frame.
        if (_exportIndex >= _symbolsExport.Count)
        {
            _endExportPdf();
        }
        else
        {
            _drawExportSymbolFlag = true;
        }

        // Incremented after each placement; it goes back to 0 whenever a new page starts.
        _exportOnPageIndex++;
    }

    /// <summary>
    /// Returns path when it is free. Otherwise it inserts " ({0})" before the extension, or at the
    /// end when there is none, and lets GetNextFilename pick a number.
    /// </summary>
    static private string NextAvailableFilename(string path)
    {
        // Short-cut if already available
        if (!File.Exists(path))
            return path;

        // If path has extension then insert the number pattern just before the extension and return next filename
        if (Path.HasExtension(path))
            return GetNextFilename(path.Insert(path.LastIndexOf(Path.GetExtension(path)), numberPattern));

        // Otherwise just append the pattern to the path and return next filename
        return GetNextFilename(path + numberPattern);
    }

    /// <summary>
    /// Doubles max until a file is missing, then halves the gap between the last present and the
    /// first missing index. For example, with (1) to (5) present it tests 2, 4, 8, then 6 and 5,
    /// and returns (6).
    /// </summary>
    static private string GetNextFilename(string pattern)
    {
        string tmp = string.Format(pattern, 1);
        if (tmp == pattern)
            throw new ArgumentException("The pattern must include an index place-holder", "pattern");

        if (!File.Exists(tmp))
            return tmp; // short-circuit if no matches

        int min = 1, max = 2; // min is inclusive, max is exclusive/untested

        while (File.Exists(string.Format(pattern, max)))
        {
            min = max;
            max *= 2;
        }

        while (max != min + 1)
        {
            int pivot = (max + min) / 2;
            if (File.Exists(string.Format(pattern, pivot)))
                min = pivot;
            else
                max = pivot;
        }

        return string.Format(pattern, max);
    }
}
