/*
 * Tests the shortcut functions, the list that merges programs with shortcuts, and the forms
 * through the Device helper, checking results as files on disk and as control text. Each form test
 * builds an FrmMain, calls Init to fill the rows, then sets controls and presses keys or menu
 * items found by name. Forms that open from a click are answered by delegates given to
 * Device.Answer before that click, and Device.Unexpected is expected to stay 0. Category folders
 * appear as rooted paths, so "Rows" lands in \Rows\ and the empty category in \.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace LnkMgr.Tests
{
	public class FunctionsTests
	{
		[Fact]
		public void CategoriesListTheFoldersThatExtractCategoryNames()
		{
			Directory.CreateDirectory(@"\Games\Cards");
			ArrayList categories = new ArrayList();
			Functions.GetMenuCategories(categories);

			// Removing the Start Menu path from the front leaves the folder without a leading
			// backslash: ...\Games\Cards gives Games\Cards.
			string category = Functions.ExtractCategory(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + @"\Games\Cards");
			Assert.Equal(@"Games\Cards", category);
			Assert.Contains(category, categories.ToArray());
			Assert.Equal(new object[] {"<none>", ""}, categories.GetRange(0, 2).ToArray());
		}

		[Fact]
		public void ShortcutGivesQuotedTargetAndArguments()
		{
			File.WriteAllText(@"\My Documents\args.lnk", "39#\"\\Program Files\\Calc\\calc.exe\" -x 1");
			string destination = "";
			// The file text after the "#" becomes destination unchanged, quotes included. The
			// returned pair holds the unquoted path and the arguments that follow the closing
			// quote and its space.
			string[] target = Functions.ExtractTargetFilePathAndArguments(@"\My Documents\args.lnk", ref destination);

			Assert.Equal("\"\\Program Files\\Calc\\calc.exe\" -x 1", destination);
			Assert.Equal(new string[] {@"\Program Files\Calc\calc.exe", "-x 1"}, target);
		}

		[Fact]
		public void ProperSentenceCapitalisesEachWord()
		{
			// Words break at spaces, backslashes and hyphens, and a word that starts with a digit,
			// such as 2go, is left as it was.
			Assert.Equal(@"My Games\Solitaire-Deluxe 2go", new CProperCase().ProperSentence(@"my games\solitaire-deluxe 2go"));
		}
	}

	public class CompositeListCollectionTests
	{
		[Fact]
		public void ExportThenImportRestoresTheShortcutInANestedFolder()
		{
			Link link = new Link(Device.Calc, @"Backup\Tools", "", "Calc");
			link.CreateFileLink();
			CompositeListCollection cl = new CompositeListCollection();
			cl.Create(programs(), new ArrayList(new Link[] {link}));
			// The link's target is the first program, so the link joins that row instead of adding
			// one: two programs plus one matching link give 2.
			Assert.Equal(2, cl.Count);

			StreamWriter sw = File.CreateText(@"\My Documents\backup.lmb");
			cl.ExportToFile(sw);
			sw.Close();
			// Each exported line holds the folder with leading and trailing backslashes, the
			// target and the name, joined by commas.
			Assert.Equal(@"\Backup\Tools\," + Device.Calc + ",Calc" + Environment.NewLine, File.ReadAllText(@"\My Documents\backup.lmb"));

			File.Delete(@"\Backup\Tools\Calc.lnk");
			cl.Create(programs(), new ArrayList());
			StreamReader sr = File.OpenText(@"\My Documents\backup.lmb");
			cl.ImportFromFile(sr);
			sr.Close();

			Assert.Equal(Device.Shortcut(Device.Calc), File.ReadAllText(@"\Backup\Tools\Calc.lnk"));
			Assert.Equal(2, cl.Count);
			// The restored link is attached to the Calc row again rather than appended, so the
			// count stays 2.
			Assert.Equal("Calc", cl[0].LinkDisplayName);
		}

		static ArrayList programs()
		{
			return new ArrayList(new Link[] {new Link(Device.Calc, "<none>", "", ""), new Link(Device.Notes, "<none>", "", "")});
		}
	}

	public class FrmMainTests
	{
		[Fact]
		public void ScanListsTheProgramsInTheRows()
		{
			FrmMain f = new FrmMain();
			f.Init();

			Assert.Equal(Device.Calc, Device.Find<TextBox>(f, "txtPath1").Text);
			Assert.Equal(Device.Notes, Device.Find<TextBox>(f, "txtPath2").Text);
			Assert.Equal("<none>", Device.Find<ComboBox>(f, "cbxCat1").Text);
			// With two programs, only rows 1 and 2 are filled and the rest are disabled; the pager
			// reads "0-2 of 2".
			Assert.False(Device.Find<TextBox>(f, "txtPath3").Enabled);
			Assert.Equal("0-2 of 2", Device.Find<Label>(f, "lbPager").Text);
			f.Dispose();
		}

		[Fact]
		public void RowCreatesShortcutWhenTheViewMoves()
		{
			Directory.CreateDirectory(@"\Rows");
			FrmMain f = new FrmMain();
			f.Init();
			Device.Find<ComboBox>(f, "cbxCat2").SelectedItem = @"Rows";
			Device.Find<TextBox>(f, "txtName2").Text = "my notes";
			// Up on the first row while the view is at the top moves the view, which saves the
			// edits. The name is saved proper-cased, so "my notes" becomes "My Notes", and the row
			// shows the new name.
			Device.Press(f, "txtPath1", Keys.Up);

			Assert.Equal(Device.Shortcut(Device.Notes), File.ReadAllText(@"\Rows\My Notes.lnk"));
			Assert.Equal("My Notes", Device.Find<TextBox>(f, "txtName2").Text);
			f.Dispose();
		}

		[Fact]
		public void LinkWizardCreatesShortcut()
		{
			Directory.CreateDirectory(@"\Wizard");
			FrmMain f = new FrmMain();
			f.Init();
			// The arrow key moves the rows and leaves the bar at 0.
			Device.Press(f, "txtPath6", Keys.Down);
			runWizard(f, @"\Program Files\Calc\calc.exe", "Wizard");

			Assert.Equal(0, Device.Unexpected);
			Assert.Equal(Device.Shortcut(@"\Program Files\Calc\calc.exe"), File.ReadAllText(@"\Wizard\Calc.lnk"));
			// The wizard's shortcut adds an entry, so the pager goes from 2 to 3.
			Assert.Equal("0-3 of 3", Device.Find<Label>(f, "lbPager").Text);

			// An edit of the top row is saved to the link that it shows.
			Device.Find<ComboBox>(f, "cbxCat1").SelectedItem = "Wizard";
			Device.Find<TextBox>(f, "txtName1").Text = "Calc Row";
			Device.Press(f, "txtPath1", Keys.Up);
			Assert.Equal(Device.Shortcut(Device.Calc), File.ReadAllText(@"\Wizard\Calc Row.lnk"));
			f.Dispose();
		}

		[Fact]
		public void LinkWizardAsksBeforeReplacingAnExistingShortcut()
		{
			new Link(@"\Old\calc.exe", "Wizard2", "", "Calc").CreateFileLink();
			FrmMain f = new FrmMain();
			f.Init();
			string prompt = "";
			runWizard(f, @"\Program Files\Calc\calc.exe", "Wizard2", delegate(Form exists) { prompt = Device.Find<Label>(exists, "lblMessage").Text; Device.Click(exists, "No"); });
			// An existing shortcut with the same name and folder brings up a prompt that names its
			// path; No leaves the old target in place.
			Assert.Equal(@"Overwrite \Wizard2\Calc.lnk ?", prompt);
			Assert.Equal(Device.Shortcut(@"\Old\calc.exe"), File.ReadAllText(@"\Wizard2\Calc.lnk"));

			runWizard(f, @"\Program Files\Calc\calc.exe", "Wizard2", delegate(Form exists) { Device.Click(exists, "Overwrite"); });
			Assert.Equal(0, Device.Unexpected);
			Assert.Equal(Device.Shortcut(@"\Program Files\Calc\calc.exe"), File.ReadAllText(@"\Wizard2\Calc.lnk"));
			f.Dispose();
		}

		/// <summary>
		/// The three step handlers answer the wizard's forms in order, and any extra handlers in
		/// more answer the forms that open after Finish, such as the overwrite prompt. Step 2
		/// expects the name to default to the target's file name without its extension.
		/// </summary>
		static void runWizard(FrmMain f, string target, string category, params Action<Form>[] more)
		{
			Action<Form>[] steps = {
				delegate(Form step1) { Device.Find<TextBox>(step1, "txtTarget").Text = target; Device.Click(step1, "Next"); },
				delegate(Form step2) { Assert.Equal("calc", Device.Find<TextBox>(step2, "txtName").Text); Device.Click(step2, "Next"); },
				delegate(Form step3) { Device.Find<ComboBox>(step3, "cbxCategory").SelectedItem = category; Device.Click(step3, "Finish"); }};
			Device.Answer(steps.Concat(more).ToArray());
			Device.Click(f, "Link Wizard...");
		}

		[Fact]
		public void ShortcutMadeOrMovedFromARowKeepsItsFolder()
		{
			Directory.CreateDirectory(@"\Made");
			Directory.CreateDirectory(@"\Moved");
			FrmMain f = new FrmMain();
			f.Init();
			ComboBox category = Device.Find<ComboBox>(f, "cbxCat1");
			category.SelectedItem = "Made";
			Device.Find<TextBox>(f, "txtName1").Text = "Calc Made";
			Device.Press(f, "txtPath1", Keys.Up);
			Assert.Equal(@"\Made\", export(f));

			category.SelectedItem = "Moved";
			Device.Press(f, "txtPath1", Keys.Up);
			Assert.Equal(@"\Moved\", export(f));
			Assert.True(File.Exists(@"\Moved\Calc Made.lnk"));

			category.SelectedItem = "<none>";
			Device.Press(f, "txtPath1", Keys.Up);
			Assert.False(File.Exists(@"\Moved\Calc Made.lnk"));
			f.Dispose();
		}

		/// <summary>The folder that Export writes for the form's shortcut.</summary>
		static string export(FrmMain f)
		{
			// The list is read by reflection from FrmMain's private field clComposite, so renaming
			// that field breaks this helper.
			CompositeListCollection cl = (CompositeListCollection)typeof(FrmMain).GetField("clComposite", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
			MemoryStream ms = new MemoryStream();
			StreamWriter sw = new StreamWriter(ms);
			cl.ExportToFile(sw);
			sw.Flush();
			// Flush pushes the writer's buffer into the stream before it is read; the text before
			// the first comma is the folder of the first exported link.
			return Encoding.UTF8.GetString(ms.ToArray()).Split(',')[0];
		}

		/// <summary>Five more programs in the folder, so that the list holds seven and the view can move.</summary>
		static string[] fivePrograms(string folder)
		{
			string[] programs = new string[5];
			for (int i = 0; i < programs.Length; i++) programs[i] = Device.Program(folder + @"\p" + i + ".exe");
			return programs;
		}

		[Fact]
		public void ReloadDropsTheEditsOfAMovedViewAndShowsTheTop()
		{
			string[] programs = fivePrograms(@"\Reload");
			try
			{
				FrmMain f = new FrmMain();
				f.Init();
				string path = Device.Find<TextBox>(f, "txtPath1").Text, category = Device.Find<ComboBox>(f, "cbxCat1").Text;
				// Setting the scroll bar moves the view by one without a key press, so row 1 shows
				// the second entry when it is edited.
				Device.Find<VScrollBar>(f, "vsbMain").Value = 1;
				Device.Find<ComboBox>(f, "cbxCat1").SelectedItem = "Reload";
				Device.Find<TextBox>(f, "txtName1").Text = "pending";
				Device.Click(f, "Reload");

				// Reload discards the unsaved row, writes no shortcut, and returns the view to the
				// top: row 1 shows its first values again and the pager starts at 0.
				Assert.Empty(Directory.GetFiles(@"\Reload", "*.lnk"));
				Assert.Equal(path, Device.Find<TextBox>(f, "txtPath1").Text);
				Assert.Equal(category, Device.Find<ComboBox>(f, "cbxCat1").Text);
				Assert.StartsWith("0-6 of ", Device.Find<Label>(f, "lbPager").Text);
				f.Dispose();
			}
			finally
			{
				foreach (string program in programs) File.Delete(program);
			}
		}

		[Fact]
		public void ImportedShortcutsStayWhenTheViewMoves()
		{
			// The target sorts first, so row 1 shows it.
			string target = Device.Program(@"\Archive\restore.exe");
			Directory.CreateDirectory(@"\Restore");
			File.WriteAllText(@"\My Documents\restore.lmb", @"\Restore\," + target + ",Restore" + Environment.NewLine);
			try
			{
				FrmMain f = new FrmMain();
				f.Init();
				Device.Answer(delegate(Form open)
				{
					// The control that shows backup.lmb gets the restore file's path, written with
					// forward slashes, before Open is clicked.
					foreach (Control c in open.Controls) if (c.Text == "backup.lmb") c.Text = "/My Documents/restore.lmb";
					Device.Click(open, "Open");
				});
				Device.Click(f, "Import...");
				// Moving the view right after Import saves the rows, and the imported shortcut
				// must survive that save.
				Device.Press(f, "txtPath1", Keys.Up);

				Assert.Equal(0, Device.Unexpected);
				Assert.Equal(Device.Shortcut(target), File.ReadAllText(@"\Restore\Restore.lnk"));
				f.Dispose();
			}
			finally
			{
				File.Delete(target);
				File.Delete(@"\Restore\Restore.lnk");
			}
		}

		[Fact]
		public void AboutShowsTheNameAndVersionUntilOk()
		{
			FrmMain f = new FrmMain();
			string name = "";
			Device.Answer(delegate(Form about) { name = Device.Find<Label>(about, "lblName").Text; Device.Click(about, "OK"); });
			Device.Click(f, "About...");

			Assert.Equal(0, Device.Unexpected);
			Assert.Equal("LnkMgr " + typeof(FrmMain).Assembly.GetName().Version, name);
			f.Dispose();
		}

		[Fact]
		public void HelpOpensBesideTheMainWindowAndBackClosesIt()
		{
			FrmMain f = new FrmMain();
			// Help opens without blocking, so the test finds it in Application.OpenForms instead
			// of answering it through Device.Answer.
			Device.Click(f, "Help...");
			FrmHelp help = Application.OpenForms.OfType<FrmHelp>().Single();
			Assert.Contains("Reload: scans the device again.", Device.Find<TextBox>(help, "txtHelp").Text);

			Device.Click(help, "Back");
			Assert.Empty(Application.OpenForms.OfType<FrmHelp>());
			f.Dispose();
		}

		[Fact]
		public void ExitSavesTheRowsToTheLinksTheyShow()
		{
			string[] programs = fivePrograms(@"\Exit");
			try
			{
				FrmMain f = new FrmMain();
				f.Init();
				// Down on the last row moves the view down by one, so row 1 then shows
				// programs[1], which the final assertion expects.
				Device.Press(f, "txtPath6", Keys.Down);
				Device.Find<ComboBox>(f, "cbxCat1").SelectedItem = "Exit";
				Device.Find<TextBox>(f, "txtName1").Text = "Second";
				// Exit asks whether to save the unsaved rows; answering Yes writes the edited row
				// before the form closes.
				Device.Answer(delegate(Form save) { save.DialogResult = DialogResult.Yes; });
				Device.Click(f, "Exit");

				Assert.Equal(0, Device.Unexpected);
				Assert.Equal(Device.Shortcut(programs[1]), File.ReadAllText(@"\Exit\Second.lnk"));
			}
			finally
			{
				foreach (string program in programs) File.Delete(program);
			}
		}

		[Fact]
		public void ExitAsksWhenAStartMenuShortcutIsSetToNone()
		{
			FrmMain f = new FrmMain();
			f.Init();
			ComboBox category = Device.Find<ComboBox>(f, "cbxCat2");
			// The empty category is the Start Menu root, so the shortcut is written at \Start
			// Notes.lnk.
			category.SelectedItem = "";
			Device.Find<TextBox>(f, "txtName2").Text = "Start Notes";
			Device.Press(f, "txtPath1", Keys.Up);
			Assert.True(File.Exists(@"\Start Notes.lnk"));

			category.SelectedItem = "<none>";
			bool asked = false;
			Device.Answer(delegate(Form save) { asked = true; save.DialogResult = DialogResult.Yes; });
			Device.Click(f, "Exit");

			Assert.True(asked);
			Assert.False(File.Exists(@"\Start Notes.lnk"));
		}
	}

	public class FrmCategoryEditorTests
	{
		[Fact]
		public void CreatesRenamesAndDeletesAFolder()
		{
			FrmMain main = new FrmMain();
			FrmCategoryEditor f = new FrmCategoryEditor(main);
			f.Show();
			ListBox categories = Device.Find<ListBox>(f, "lbxCategories");
			TextBox item = Device.Find<TextBox>(f, "txtItem");

			item.Text = "Office";
			// Save with nothing selected creates a folder from the typed name; with a folder
			// selected, it renames that folder.
			Device.Click(f, "Save");
			Assert.True(Directory.Exists(@"\Office"));

			categories.SelectedItem = "Office";
			item.Text = "Office Tools";
			Device.Click(f, "Save");
			Assert.False(Directory.Exists(@"\Office"));
			Assert.True(Directory.Exists(@"\Office Tools"));

			// A name that is taken keeps the folder and the list as they were.
			categories.SelectedItem = "Office Tools";
			// Program Files is expected to exist already, so renaming to it fails.
			item.Text = "Program Files";
			bool shown = false;
			Device.Answer(delegate(Form error) { shown = true; error.DialogResult = DialogResult.OK; });
			Device.Click(f, "Save");
			Assert.True(shown);
			Assert.True(Directory.Exists(@"\Office Tools"));
			Assert.Equal("Office Tools", categories.SelectedItem);

			Device.Click(f, "Delete");
			Assert.False(Directory.Exists(@"\Office Tools"));
			Assert.False(categories.Items.Contains("Office Tools"));
			f.Close();
			main.Dispose();
		}
	}
}
