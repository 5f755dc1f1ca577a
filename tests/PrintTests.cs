/*
 * Exercises printing chosen symbol cards to PDF. Helpers build the object trees the print
 * components expect: card tiles, and the printer with its layered symbol card. They also write
 * one-colour PNGs where the app looks for pictures, and count the images drawn on each PDF page.
 * One test checks that a custom card printed after a built-in one shows its own picture. The other
 * chooses cards in every category and checks that the selected panel follows. It then exports
 * twice, checking the page split and the second file's name, and that the first file is left
 * unchanged.
 */
using System.IO;
using System.Linq;
using Model;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrintTests : AppHarness
{
	private static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	/// <summary>A card tile as the scene's prefab holds it: picture with two layers, name, select button with its check mark.</summary>
	private static GameObject CardPrefab<T>() where T : UISymbolBase
	{
		// Kept inactive until every reference is assigned, so the tile's Unity callbacks run
		// against a complete tree.
		GameObject card = new GameObject("card");
		card.SetActive(false);
		T tile = card.AddComponent<T>();
		GameObject picture = Child(card, "picture");
		tile.ImageObject = picture.AddComponent<Image>();
		Child(picture, "layer1").AddComponent<Image>();
		Child(picture, "layer2").AddComponent<Image>();
		tile.TextObject = Child(card, "name").AddComponent<Text>();
		GameObject select = Child(card, "select");
		select.AddComponent<Image>();
		select.AddComponent<UISymbolSelectButton>();
		Child(select, "checkmark").AddComponent<Text>();
		card.SetActive(true);
		return card;
	}

	/// <summary>
	/// Counts the PDF "Do" operator, which paints an XObject such as an image, in each page's
	/// content stream. It returns one count per page, e.g. { 4, 1 } for four cards on the first
	/// page and one on the second.
	/// </summary>
	private static int[] ImagesDrawnOnPages(string pdf)
	{
		// Import mode only reads the document, and the using block releases the file before the
		// counts are returned.
		using (PdfDocument doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
		{
			return doc.Pages.Cast<PdfPage>()
				.Select(p => ContentReader.ReadContent(p).OfType<COperator>().Count(o => o.OpCode.Name == "Do"))
				.ToArray();
		}
	}

	/// <summary>The printer as the scene holds it: the canvas it hides and the card it draws each symbol on.</summary>
	private static UIPrintSelected Printer()
	{
		GameObject printGo = new GameObject("print");
		// Inactive while the canvas, symbol card layers and dialog are attached, so
		// UIPrintSelected wakes with them in place.
		printGo.SetActive(false);
		UIPrintSelected print = printGo.AddComponent<UIPrintSelected>();
		print.Canvas = new GameObject("Canvas");
		print.SymbolObject = new GameObject("SymbolObject");
		foreach (string layer in new[] { "background", "mask", "foreground" })
		{
			Child(print.SymbolObject, layer).AddComponent<Image>();
		}
		Child(print.SymbolObject, "name").AddComponent<Text>();
		print.ExportResultDialog = new GameObject("ExportResultDialog");
		printGo.SetActive(true);
		return print;
	}

	/// <summary>
	/// Writes a 4×4 PNG of a single colour (16 pixels), creating the folder first; the tests
	/// compare pixel (1,1) of the printed mask with this colour.
	/// </summary>
	private static void Picture(string path, Color color)
	{
		Texture2D texture = new Texture2D(4, 4);
		texture.SetPixels(Enumerable.Repeat(color, 16).ToArray());
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, texture.EncodeToPNG());
	}

	[Fact]
	public void ACustomCardPrintedAfterABuiltInOneShowsOnlyItsOwnPicture()
	{
		Picture(DrawingService.GetSymbolPath("pes_1"), Color.green);
		Picture(DrawingService.GetCustomPicturePath("s1000001", true), Color.red);
		// Two cards are chosen in this order: built-in symbol 1 with the green picture, then a
		// custom card whose two image fields both name the red picture.
		UIPanelPrintManage.SetSelected(App.GetSymbolById("1"), true);
		UIPanelPrintManage.SetSelected(new Model.Symbol.BaseSymbol { Id = "1000001", Name = "Šarkan", IsCustom = true, Image1 = "s1000001", Image2 = "s1000001" }, true);
		UIPrintSelected print = Printer();
		Image mask = print.SymbolObject.transform.Find("mask").GetComponent<Image>();
		Text name = print.SymbolObject.GetComponentInChildren<Text>();

		print.TriggerExportL();
		// Waiting for each name in turn catches each card while it is on the print card, so its
		// mask can be sampled at that moment.
		Assert.True(StandIn.RunUntil(() => name.text == "PES", 60));
		Assert.Equal(Color.green, mask.sprite.texture.GetPixel(1, 1));
		Assert.True(StandIn.RunUntil(() => name.text == "ŠARKAN", 60));
		// Red here means the mask took the custom picture rather than keeping the green one left
		// over from the built-in card.
		Assert.Equal(Color.red, mask.sprite.texture.GetPixel(1, 1));
	}

	[Fact]
	public void ChosenCardsAreExportedOnePerSlotWithANewPageWhenFull()
	{
		GameObject pickerGo = new GameObject("picker");
		pickerGo.SetActive(false);
		UIPanelSymbolsPrint picker = pickerGo.AddComponent<UIPanelSymbolsPrint>();
		picker.ButtonSymbolPrefab = CardPrefab<UISymbolSelectPrint>();
		picker.ContentGO = Child(pickerGo, "content").transform;
		pickerGo.SetActive(true);
		foreach (Category category in App.GetCategories())
		{
			// A frame passes after opening each category so its tiles exist before every one of
			// them is toggled on.
			picker.OpenCategory(category);
			StandIn.Frame();
			foreach (UISymbolSelectPrint tile in picker.ContentGO.GetComponentsInChildren<UISymbolSelectPrint>())
			{
				tile.ToggleSelect();
			}
		}
		GameObject shownGo = new GameObject("selected");
		shownGo.SetActive(false);
		UIPanelSymbolsShowPrintSelected shown = shownGo.AddComponent<UIPanelSymbolsShowPrintSelected>();
		shown.ButtonSymbolPrefab = CardPrefab<UISymbolBase>();
		shown.ContentGO = Child(shownGo, "content").transform;
		shownGo.SetActive(true);
		// Six cards were chosen in all across the categories, and the selected panel shows each of
		// them.
		Assert.Equal(6, shown.ContentGO.GetComponentsInChildren<UISymbolBase>().Length);

		// Reopened, a category shows its cards chosen; one is dropped again, and the
		// shown cards follow.
		picker.OpenCategory(App.GetCategories()[0]);
		StandIn.Frame();
		UISymbolSelectPrint first = picker.ContentGO.GetComponentsInChildren<UISymbolSelectPrint>()[0];
		// The check mark Text, found even while inactive, is active: the reopened tile still shows
		// it was chosen.
		Assert.True(first.GetComponentInChildren<UISymbolSelectButton>().GetComponentInChildren<Text>(true).gameObject.activeSelf);
		first.ToggleSelect();

		StandIn.Frame();
		Assert.Equal(5, shown.ContentGO.GetComponentsInChildren<UISymbolBase>().Length);

		UIPrintSelected print = Printer();

		// Size L: 4 cards a page, so 5 cards make two pages.
		print.TriggerExportL();
		// The canvas is hidden as soon as export starts and comes back when it ends, so its return
		// marks the end of the export.
		Assert.False(print.Canvas.activeSelf);
		Assert.True(StandIn.RunUntil(() => print.Canvas.activeSelf, 60));
		// Single() also asserts that the first export produced exactly one PDF.
		string pdf = Directory.GetFiles(DataPath, "*.pdf").Single();
		byte[] firstBytes = File.ReadAllBytes(pdf);
		Assert.Equal(new[] { 4, 1 }, ImagesDrawnOnPages(pdf));

		print.TriggerExportL();
		Assert.True(StandIn.RunUntil(() => print.Canvas.activeSelf, 60));
		// A second export must not overwrite the first: " (1)" goes before the extension, e.g.
		// x.pdf then x (1).pdf; sorting by path length puts the original first.
		string next = pdf.Replace(".pdf", " (1).pdf");
		Assert.Equal(new[] { pdf, next }, Directory.GetFiles(DataPath, "*.pdf").OrderBy(f => f.Length));
		Assert.Equal(firstBytes, File.ReadAllBytes(pdf));
		Assert.Equal(new[] { 4, 1 }, ImagesDrawnOnPages(next));
		// Each written PDF is opened once, in the order written.
		Assert.Equal(new[] { pdf, next }, Application.OpenedUrls);
		Assert.Empty(StandIn.Exceptions);
	}
}
