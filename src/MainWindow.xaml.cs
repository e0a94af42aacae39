using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using SprintTool.Code;

namespace SprintTool
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml: hands the form's values on to the start list classes.
	/// </summary>
	public partial class MainWindow : Window
	{
		AppModal modal = new AppModal();

		public MainWindow()
		{
			InitializeComponent();
			DataContext = modal;
		}

		void BrowseFile_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			if (dialog.ShowDialog(this) == true)
			{
				modal.fileName = dialog.FileName;
			}
		}

		void BrowseStartList_Click(object sender, RoutedEventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			if (dialog.ShowDialog(this) == true)
			{
				modal.startlist_filename = dialog.FileName;
			}
		}

		/// <summary>
		/// Says so and returns false when the record file or the start list file is not chosen.
		/// </summary>
		bool FilesChosen()
		{
			if (string.IsNullOrEmpty(modal.fileName) || string.IsNullOrEmpty(modal.startlist_filename))
			{
				MessageBox.Show(this, "Choose the record file and the start list file first.");
				return false;
			}
			return true;
		}

		void Run1_Click(object sender, RoutedEventArgs e)
		{
			int startBib;
			if (!FilesChosen())
			{
				return;
			}
			if (!int.TryParse(modal.startBib, out startBib))
			{
				MessageBox.Show(this, "The start bib must be a whole number.");
				return;
			}
			// Each group must be chosen once, or its racers are left out of the start list.
			if (modal.groups.Except(new[] { modal.group1, modal.group2, modal.group3 }).Any())
			{
				MessageBox.Show(this, "Choose each group once in the group order.");
				return;
			}

			ScoreCalculation calculation = new ScoreCalculation(new FileInfo(modal.fileName));
			calculation.setValues(modal.group1, modal.group2, modal.group3);
			calculation.keepBib = modal.keepBib;
			calculation.StartBib = startBib;
			calculation.MissingBibs = modal.missingBibs ?? "";
			// Generated into memory first, so the record file may also be the start list file.
			using (MemoryStream stream = new MemoryStream())
			{
				calculation.generate(stream);
				File.WriteAllBytes(modal.startlist_filename, stream.ToArray());
			}
			MessageBox.Show(this, "Start list written to " + modal.startlist_filename);
		}

		void Run3_Click(object sender, RoutedEventArgs e)
		{
			if (!FilesChosen())
			{
				return;
			}

			Decode decode = new Decode();
			List<Racer_Load> racers;
			using (FileStream stream = File.OpenRead(modal.fileName))
			{
				racers = decode.ReadRecords(stream).ToList();
			}
			StartList startList = new Run3StartList();
			using (FileStream stream = File.Create(modal.startlist_filename))
			{
				decode.Encode(stream, startList.getBib(racers));
			}
		}
	}
}
