/*
 * Holds the editable state of the tool as plain properties: four race start times, four race codex
 * strings, two file names, bib settings and three group choices. Every setter compares the new
 * value with its backing field. Only when they differ does it store the value and raise
 * PropertyChanged with the property's name through OnPropertyChanged, so listeners see one event
 * per real change. No property reads or alters another, and no order of calls is needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SprintTool
{
	class AppModal : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Each race time is taken from DateTime.Now when the instance is built, and the four are
		/// read separately, so their values can differ by a few ticks.
		/// </summary>
		DateTime _race1 = DateTime.Now;
		public DateTime race1
		{
			set
			{
				// Assigning the value already held changes nothing and raises no event.
				if (value != _race1)
				{
					_race1 = value;
					OnPropertyChanged("race1");
				}
			}
			get
			{
				return _race1;
			}
		}

		DateTime _race2 = DateTime.Now;
		public DateTime race2
		{
			set
			{
				if (value != _race2)
				{
					_race2 = value;
					OnPropertyChanged("race2");
				}
			}
			get
			{
				return _race2;
			}
		}

		DateTime _race3 = DateTime.Now;
		public DateTime race3
		{
			set
			{
				if (value != _race3)
				{
					_race3 = value;
					OnPropertyChanged("race3");
				}
			}
			get
			{
				return _race3;
			}
		}

		DateTime _race4 = DateTime.Now;
		public DateTime race4
		{
			set
			{
				if (value != _race4)
				{
					_race4 = value;
					OnPropertyChanged("race4");
				}
			}
			get
			{
				return _race4;
			}
		}

		/// <summary>
		/// Starts null, unlike the codex strings, which start empty.
		/// </summary>
		string _filename;
		public string fileName
		{
			set
			{
				if (value != _filename)
				{
					_filename = value;
					OnPropertyChanged("fileName");
				}
			}
			get
			{
				return _filename;
			}
		}


		string _raceCodex1 = "";
		public string raceCodex1
		{
			set
			{
				if (value != _raceCodex1)
				{
					_raceCodex1 = value;
					OnPropertyChanged("raceCodex1");
				}
			}
			get
			{
				return _raceCodex1;
			}
		}

		string _raceCodex2 = "";
		public string raceCodex2
		{
			set
			{
				if (value != _raceCodex2)
				{
					_raceCodex2 = value;
					OnPropertyChanged("raceCodex2");
				}
			}
			get
			{
				return _raceCodex2;
			}
		}

		string _raceCodex3 = "";
		public string raceCodex3
		{
			set
			{
				if (value != _raceCodex3)
				{
					_raceCodex3 = value;
					OnPropertyChanged("raceCodex3");
				}
			}
			get
			{
				return _raceCodex3;
			}
		}

		string _raceCodex4 = "";
		public string raceCodex4
		{
			set
			{
				if (value != _raceCodex4)
				{
					_raceCodex4 = value;
					OnPropertyChanged("raceCodex4");
				}
			}
			get
			{
				return _raceCodex4;
			}
		}

		string _startlist_filename;
		public string startlist_filename
		{
			set
			{
				if (value != _startlist_filename)
				{
					_startlist_filename = value;
					OnPropertyChanged("startlist_filename");
				}
			}
			get
			{
				return _startlist_filename;
			}
		}

		bool _keepBib;
		public bool keepBib
		{
			set
			{
				if (value != _keepBib)
				{
					_keepBib = value;
					OnPropertyChanged("keepBib");
				}
			}
			get
			{
				return _keepBib;
			}
		}

		/// <summary>
		/// The starting bib is kept as text defaulting to "1", and nothing here checks that it is
		/// numeric.
		/// </summary>
		string _startBib = "1";
		public string startBib
		{
			set
			{
				if (value != _startBib)
				{
					_startBib = value;
					OnPropertyChanged("startBib");
				}
			}
			get
			{
				return _startBib;
			}
		}

		string _missingBibs;
		public string missingBibs
		{
			set
			{
				if (value != _missingBibs)
				{
					_missingBibs = value;
					OnPropertyChanged("missingBibs");
				}
			}
			get
			{
				return _missingBibs;
			}
		}
			
		/// <summary>
		/// Builds a new three-item list on each read and never raises PropertyChanged, so each
		/// caller gets its own copy.
		/// </summary>
		public List<String> groups { get { return new List<string>() { "A", "B", "C" }; } }

		/// <summary>
		/// Null until set, so no group is selected at first.
		/// </summary>
		string _group1;
		public string group1
		{
			set
			{
				if (value != _group1)
				{
					_group1 = value;
					OnPropertyChanged("group1");
				}
			}
			get
			{
				return _group1;
			}
		}

		string _group2;
		public string group2
		{
			set
			{
				if (value != _group2)
				{
					_group2 = value;
					OnPropertyChanged("group2");
				}
			}
			get
			{
				return _group2;
			}
		}

		string _group3;
		public string group3
		{
			set
			{
				if (value != _group3)
				{
					_group3 = value;
					OnPropertyChanged("group3");
				}
			}
			get
			{
				return _group3;
			}
		}

		void OnPropertyChanged(string name)
		{
			// The handler is copied to a local first, so a subscriber removed between the null
			// check and the call cannot leave a null delegate to invoke.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
