using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;                  //extra for progress form
using System.Windows.Forms;

namespace Event_File_Reader_7_2 {
	/// <summary>
	/// Process-wide singleton obtained through GetInstance; parsing state such as EventNumber,
	/// ParentRecord and LineIndex lives on the one instance, so two loads must not run at the same
	/// time.
	/// </summary>
	sealed class EventRecordSet {
		static EventRecordSet instance;

		internal DecimalDelimiter DecimalDelimiter;

		internal List<EventRecord> EventRecords { get; private set; }

		internal FileType? FileFormat { get; set; }

		private double LastReportedElapsedTime { get; set; }

		private FileParser FileParser { get; set; }

		// notification of progress
		public event EventHandler<FileLoadedEventArgs> FileLoaded;

		private int EventNumber { get; set; }
		private EventRecord ParentRecord { get; set; }
		private int LineIndex { get; set; }
		private byte[] headerBuffer { get; set; }

		static readonly object padlock = new object();

		static int counter = 0;

		/// <summary>
		/// Creation happens under padlock so two threads that arrive together still get a single
		/// instance; the instance itself is read outside the lock.
		/// </summary>
		internal static EventRecordSet GetInstance {
			get {
				lock (padlock) {
					if (instance == null) instance = new EventRecordSet();
				}
				return instance;
			}
		}

		/// <summary>
		/// Resets per-load parsing state only; EventRecords is replaced by each format branch
		/// rather than cleared here.
		/// </summary>
		private void InitializeValues()
		{
			instance.FileFormat		= null;
			instance.EventNumber	= 0;
			instance.ParentRecord	= null;
			instance.LineIndex		= 0;
			instance.headerBuffer	= null;
		}

		/// <summary>
		/// This method extracts the event list records from the file(s)
		/// </summary>
		/// <param name="fileList">list of file names to be parsed</param>
		/// <param name="programRunType">Indicates whether the program will run as a standalone program or as an EXO subroutine</param>
		/// <param name="errorCodeClass">save a record of any errors</param>
		internal ErrorCodeClass ExtractEvents(List<string> fileList, ProgramRunType programRunType, ErrorCodeClass errorCodeClass, CancellationToken token = default, IProgress<int> progress = null, ProgressForm progressForm = null)
		{
			// Null or empty input returns the caller's error object unchanged, so no ErrorStatus
			// is set for it.
			if (fileList is null || fileList.Count == 0) return errorCodeClass;

			// Clear the event record list and start over
			instance.InitializeValues();

			// make a parent record for the first index;
			ParentRecord = new EventRecord();

			// Only the first file's extension decides the format; any later files in the list are
			// assumed to match it.
			instance.FileFormat = FileCollection.GetFileTypeByExtension(Path.GetExtension(fileList[0]));

			if (instance.FileFormat == FileType.Invalid || instance.FileFormat == FileType.WriteToFile) {
				MessageBox.Show("Invalid file extension.", "Invalid file", MessageBoxButtons.OK, MessageBoxIcon.Error);
				errorCodeClass.ErrorStatus = ErrorStatus.InvalidFileCollection;
				return errorCodeClass;
			}

			// Formats not listed here fall through with EventRecords left as it was from the
			// previous load.
			switch (instance.FileFormat) {
				case FileType.OldFileEventLogFile:
					EventRecords = new List<EventRecord>(100_000);
					this.ParseOldFileFormat(fileList[0], errorCodeClass);
					break;
				case FileType.NewFileFormat:
					errorCodeClass = ParseNewFileFormat(fileList, errorCodeClass, token, progress, progressForm);
					break;

			}
			return errorCodeClass;
		}

		/// <summary>
		/// Sort the EventRecords list first by time, and then by the value of ContinuationRecord. Note that if any channels are shut off in the log file,
		/// the time-sorted order cause the continuation records to be out of order in the list. 
		/// </summary>
		/// 
		public void SortEventsByTime(FileCollection fileCollection) {
 			// pull out the header row for later reinsertion
			EventRecord headerRow = EventRecords[0];
			// The header row carries no event time, so it is taken out before sorting and put back
			// at index 0 afterwards.
			EventRecords.RemoveAt(0);

			// OrderBy is stable, so rows of equal time keep their extraction order and each
			// "...Continued" piece stays behind its parent.
			EventRecords = EventRecords.OrderBy(x => x.TimeMsFromMidnight).ToList();

			if (fileCollection != null && fileCollection.EventLogFiles != null && fileCollection.EventLogFiles.Length != 0) SortEvents();


			EventRecords.Insert(0, headerRow);

			// Do the manual event sequencing
			decimal eventNumber = 0;
			// Numbering restarts on every call: the header is 0, each normal record takes the next
			// whole number, and each "...Continued" record adds 0.1 to the one before it, e.g. 1,
			// 2, 2.1, 2.2, 3.
			EventRecords[0].EventNumber = eventNumber;                          // to match EXO output

			for (int i = 1; i < EventRecords.Count; i++) {

				if (EventRecords[i].EventType.Equals("...Continued", StringComparison.InvariantCultureIgnoreCase)) {
					eventNumber += 0.1M;
				} else {
					// Floor drops any .1 steps, so 2.2 is followed by 3.
					eventNumber = Math.Floor(eventNumber) + 1;
				}
				EventRecords[i].EventNumber = eventNumber;
			}
		}


		/// <summary>
		/// Sorts the list of event records to make sure that the event record that close the log file are in their proper place when sorted by time. If a new file is opened, then the file
		/// is closed, then a new file is opened, all within the same millisecond, then it will cause a problem with the time sort, and this method is used to correct that. The events 
		/// that open and close the file are "File stared" and "File stopped".
		/// </summary>
		private void SortEvents() {
			// Check to see if the "started recording" event type is in the file. This is assumed to be the "File started" event type.
			List<int> startRecordingIndex = Enumerable.Range(0, EventRecords.Count)         // build an enumerable range from the EventRecords list
					.Where(i => EventRecords[i].Details.Equals("started recording", StringComparison.InvariantCultureIgnoreCase)).ToList();  // select the indices of all Event records containing "started recording" as the Details property

			// if "started recording" is not in the details for any event, then do nothing and return
			if (startRecordingIndex.Count == 0) return;

			// Put the Recording Param records at the top of each file.

			// Make a list of indices where the file starts
			List<int> recordingParamIndex = Enumerable.Range(0, EventRecords.Count)         // build an enumerable range from the EventRecords list
					.Where(i => EventRecords[i].EventType.Equals("Recording parameters")).ToList();  

			// These indices were taken before the loop below starts moving ranges, so positions
			// later in the list can shift as groups are removed and reinserted.
			List<int> fileStartIndex = Enumerable.Range(0, EventRecords.Count)         // build an enumerable range from the EventRecords list
					.Where(i => EventRecords[i].EventType.Equals("File started", StringComparison.InvariantCultureIgnoreCase)).ToList();   // select the indices of all Event records containing "File started" as the EventType property
			
			// For each "File started" record
			for (int i = 0; i < recordingParamIndex.Count; i++) {

				// howMany spans from a "Recording parameters" record up to the next "File
				// started". Find returns 0 when none is later: that recording's file is not in the
				// set, so the record stays where it is.
				int thisRecordingParamIndex = recordingParamIndex[i];
				// Find the first file start index that is greater than the current startRecording index
				int nextFileStartIndex = fileStartIndex.Find(x => x > thisRecordingParamIndex);
				if (nextFileStartIndex == 0) continue;
				int howMany = nextFileStartIndex - thisRecordingParamIndex;

				// take the group of "File started" and all following records up until the next "File started" record, and move to the top
				List<EventRecord> tempEventRecords = EventRecords.GetRange(thisRecordingParamIndex, howMany);

				// remove the range from the events list
				EventRecords.RemoveRange(thisRecordingParamIndex, howMany);

				// find the index for "started recording" where the time has the same timestamp as the top row of the temp event records
				int ind = EventRecords.FindIndex(x => x.Details.Equals("started recording", StringComparison.InvariantCultureIgnoreCase) && x.TimeMsFromMidnight == tempEventRecords[0].TimeMsFromMidnight);

				// hit it with the +1 so we insert after and not before
				ind++;
				// FindIndex returns -1 when no matching "started recording" time exists, so after
				// the increment the group is inserted at the top of the list.
				EventRecords.InsertRange(ind, tempEventRecords);

			}


			// check to see if any "stopped recording" events are in the details of the records in the events list
			if (Enumerable.Range(0, EventRecords.Count)         // build an enumerable range of integers from 0 to EventRecords.Count
					.Where(i => EventRecords[i].Details.Equals("stopped recording", StringComparison.InvariantCultureIgnoreCase)).ToList().Count == 0) return;

			// Make a list of indices where the file starts
			fileStartIndex = Enumerable.Range(0, EventRecords.Count)         // build an enumerable range from the EventRecords list
					.Where(i => EventRecords[i].EventType.Equals("File started", StringComparison.InvariantCultureIgnoreCase)).ToList();   // select the indices of all Event records containing "File started" as the EventType property
			// Moving a group shifts the indices of the others, so each group is found again by its
			// "File started" record.
			List<EventRecord> fileStartRecords = fileStartIndex.ConvertAll(x => EventRecords[x]);

			// For each "File started" record
			for (int i = 0; i < fileStartIndex.Count; i++) {

				int thisFileStartIndex = EventRecords.IndexOf(fileStartRecords[i]);
				// A group ends where the next "File started" in the list begins, or at the end of
				// the list.
				int nextFileStartIndex = EventRecords.FindIndex(thisFileStartIndex + 1, x => x.EventType.Equals("File started", StringComparison.InvariantCultureIgnoreCase));
				int howMany = (nextFileStartIndex < 0 ? EventRecords.Count : nextFileStartIndex) - thisFileStartIndex;

				// take the group of "File started" and all following records up until the next "File started" record, and move to the top
				List<EventRecord> tempEventRecords = EventRecords.GetRange(thisFileStartIndex, howMany);
			
				// remove the range from the events list
				EventRecords.RemoveRange(thisFileStartIndex, howMany);

				// find the index for "stopped recording" where the time is the same as the top row of the temp event records
				int ind = EventRecords.FindIndex(x => x.Details.Equals("stopped recording", StringComparison.InvariantCultureIgnoreCase) && x.TimeMsFromMidnight > tempEventRecords[0].TimeMsFromMidnight);
				// A group goes in front of the first "stopped recording" that is strictly later
				// than its first record; with none later it is appended at the end.
				if (ind >= 0) {
					EventRecords.InsertRange(ind, tempEventRecords);
				} else {
					EventRecords.AddRange(tempEventRecords);
				}
			}
		}


		/// <summary>
		/// Returns the position within stopRecordingIndex, not a list index of EventRecords, or -1
		/// when no stop is after the start.
		/// </summary>
		private int FindStopRecording(int startRecordingIndex, List<int> stopRecordingIndex) {
			return stopRecordingIndex.FindIndex(x => x > startRecordingIndex);
		}


		/// <summary>
		/// The old format is a single file, so only fileList[0] is read; the header becomes record
		/// 0 and the next 8 bytes are handed to the parser.
		/// </summary>
		private void ParseOldFileFormat(string fileName, ErrorCodeClass errorCodeClass) {
			this.FileParser = new OldFileParser();

			if (!File.Exists(fileName)) {
				errorCodeClass.ErrorStatus = ErrorStatus.InputFileNotFound;
				return;
			}

			FileStream fileStream = null;
			
			try {
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				using (BinaryReader binaryReader = new BinaryReader(fileStream)) {
					string header = ((OldFileParser)this.FileParser).ReadHeader(binaryReader);
					EventRecord headerRecord = new EventRecord {
						Header = header
					};
					// Record 0 holds only the header text, which SortEventsByTime relies on when
					// it lifts out index 0.
					EventRecords.Add(headerRecord);	// Header always goes in the first event

					headerBuffer = binaryReader.ReadBytes(OldFileConstants.LineSizeBytes);
					((OldFileParser)this.FileParser).SetFirstHeaderBuffer(headerBuffer);

					do {
						// get the index position
						int lineIndexValue = LineIndex;
						// A false result ends parsing for the file; records read up to that point
						// are kept.
						bool moreRecords = ((OldFileParser)FileParser).SkipRogueZeros(binaryReader, ref lineIndexValue);
						// update data in the source variable
						LineIndex = lineIndexValue;

						if (!moreRecords) {
							return;
						}

						// save the event number to a local, as ReadEventLines takes it by ref
						int eventNumber = EventNumber;

						// create an event record
						EventRecord tempEventRecord = ((OldFileParser)(this.FileParser)).ReadEventLines(binaryReader, ref lineIndexValue, ref eventNumber, ParentRecord);
						LineIndex = lineIndexValue;
						EventNumber = eventNumber;

						// A continuation record is appended to the nearest earlier free-text or PC
						// comment and is never added as a record of its own.
						if (tempEventRecord.EventType.Equals("Continuation record")) {
							// find the last event that wasn't a continuation record
							int count = EventRecords.Count - 1;
							bool appended = false;
							// Loop exits once an append is made, or past the header record at index 0
							// (whose EventType is null) when no earlier record matches; the
							// continuation is then dropped.
							do {
								if (EventRecords[count].EventType == "Free text" || EventRecords[count].EventType == "PC-generated comment") {
									EventRecords[count].Details += tempEventRecord.Details;
									appended = true;
								} else count--;

							} while (!appended && count >= 0);
							continue;
						}

						// if the log record is "0:Recording parameters", then break up into complete, individual events
						if (tempEventRecord.EventTypeLogRecord == LogRecordFormats.RecordingParamsRecord) {
							
							// Recording-parameter details are ';'-separated; the first record
							// keeps up to the 4th ';', and each "...Continued" record takes the
							// next 4 values.
							List<int> indices = tempEventRecord.Details.AllIndexesOf(";");
							string tempEventDetails = tempEventRecord.Details;	// Save a copy of the unmodified event record in the new temp string
							
							// parse first 5 values, then every 4 values subsequent
							int onePast5th = Math.Min(4, indices.Count-1) - 1;	// onePast5th = entry 4 for first ";" previously; now we take the minimum of this calculation and the actual number of strings (index)
							int iStart = 0;
							// If Details holds no ';', indices is empty and this indexing throws.
							int iEnd = indices[Math.Min(onePast5th, indices.Count-1)] + 1;  // same is used here: take the minimum of the "end" semicolon and the actual number of indices

							// parse the detail string using the indices list; clip off the last char which is a ";"
							tempEventRecord.Details = tempEventRecord.Details.Substring(0, iEnd);

							// add the first event w/ original event ID
							EventRecords.Add(tempEventRecord);
							decimal continuedEventNumber = tempEventRecord.EventNumber;

							// if (recordParamDetails.Length > iEnd) then there are continued events
							while (onePast5th < indices.Count - 1) {
								// Continued pieces share the parent's time and are numbered
								// parent+0.1, +0.2 and so on.
								continuedEventNumber += 0.1m;
								onePast5th += 4;
								iStart = iEnd;
								iEnd = indices[Math.Min(onePast5th,indices.Count-1)] + 1;
								EventRecord newRecordParamEventRecord = new EventRecord {
									EventNumber = continuedEventNumber,
									EventType = "...Continued",
									TimeMsFromMidnight = tempEventRecord.TimeMsFromMidnight,
									TimeSource = tempEventRecord.TimeSource,
									TimeStamp = tempEventRecord.TimeStamp,
									EventTypeLogRecord = LogRecordFormats.RecordingParamsRecord,
									Details = tempEventDetails.Substring(iStart, iEnd - iStart)
								};
								EventRecords.Add(newRecordParamEventRecord);
							}
						}
						else {
							EventRecords.Add(tempEventRecord);
						}
					} while (LineIndex < OldFileConstants.FileTotalLines);
				}
			} catch (UnauthorizedAccessException) {
				errorCodeClass.ErrorStatus = ErrorStatus.UnauthorizedFileAccess;
			} catch (IOException) {
				// Any IOException, including a read past end of stream, is reported as file not
				// found.
				errorCodeClass.ErrorStatus = ErrorStatus.InputFileNotFound;
			} finally {
				fileStream?.Dispose();
			}
			return;
		}

		/// <summary>
		/// Only sleeps and reports progress every 50 steps; progress must not be null.
		/// </summary>
		public void SumTest(int value, CancellationToken cts, IProgress<int> progress) {

			int total = 0;
			for (int i = 0; i < value; i++) {
				Thread.Sleep(10);
				total += i;
				if (i % 50 == 0) {
					progress.Report(i);
				} 
				if (cts.IsCancellationRequested) return;
			}
		}

		ErrorCodeClass ParseNewFileFormat(List<string> fileList, ErrorCodeClass errorCodeClass, CancellationToken token, IProgress<int> progress = null, ProgressForm progressForm = null) {
			// Records from every file are gathered here and copied to EventRecords only after all
			// files finish, so a cancel or exception leaves EventRecords as before.
			List<EventRecord> tempERs = new List<EventRecord>(100_000);     // make temporary list that might be modified
			FileParser = new NewFileParser();

			// byte array holding the marker value of an event block header
			byte[] blockHeaderMarker = BitConverter.GetBytes(NewFileConstants.ConstId);

			// eventRecord needs to reset for each file
			int eventNumber = 0;
			// Empty-header record at index 0 keeps the layout the same as the old format for
			// SortEventsByTime.
			EventRecord tempEventRecord = new EventRecord();
			tempEventRecord.Header = "";
			tempERs.Add(tempEventRecord);

			var start = DateTime.Now;
			LastReportedElapsedTime = 0;

			for (int fileIndex = 0; fileIndex < fileList.Count; fileIndex++) {
				string fileName = fileList[fileIndex];

				// Parse the block header so we can extract the number of events from (BlockType'5' == event list) 
				// and the record size and size to next event record
				FileStream fileStream = null;
				
				try {
					fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
					using (BinaryReader binaryReader = new BinaryReader(fileStream)) {
						// The event block header is expected at a fixed offset of 108 bytes from
						// the file start.
						byte[] headerBlockBytes = binaryReader.ReadBytes(NewFileConstants.SizeOfBlockHeader);  // fixed size of header: guaranteedd to be the fixed valud away from the eventBlockHeader beginning (to get the count of events and point to the eventRecordsBlock)

						// Can't just assume that the bytes following the fixed header will be the indicator; if parsing fails, scan the file for the first occurrence of the marker value
						// and read the eventBlockHeader from there.
						bool parsedBlockOkay = ((NewFileParser)FileParser).ParseBlockHeader(headerBlockBytes);   // this sets eventCount and eventIndex
						// On failure the whole file is read again to find the marker; a file
						// without the marker is skipped after a warning.
						if (!parsedBlockOkay) {
							// scan entire events file for the marker bytes
							// get the indices of this array within the events file
							var bytesList = File.ReadAllBytes(fileName).FindSubarray(blockHeaderMarker);
							if (bytesList.Count == 0) {
								MessageBox.Show("Warning: No valid events in the file: " + fileName, "No events in file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								continue;
							}
							binaryReader.BaseStream.Seek(bytesList[0], SeekOrigin.Begin);
							headerBlockBytes = binaryReader.ReadBytes(NewFileConstants.SizeOfBlockHeader);
							// Parse the block header so we can extract the number of events from (BlockType'5' == event list) 
							// and the record size and size to next event record
							((NewFileParser)FileParser).ParseBlockHeader(headerBlockBytes);
						}

						// The bytes are loaded into the parser before the stream closes;
						// GetEventIndices below reads them from the parser, not the file.
						List<byte> eventBytes = ((NewFileParser)FileParser).ExtractEventBytes(fileStream, binaryReader).ToList();
						((NewFileParser)FileParser).SetEventData(eventBytes.ToArray());
					}
				} catch (UnauthorizedAccessException) {
					// A file that fails to open or read is skipped, so the data the parser holds
					// from the file before is not parsed again.
					errorCodeClass.ErrorStatus = ErrorStatus.UnauthorizedFileAccess;
					continue;
				} catch (IOException) {
					errorCodeClass.ErrorStatus = ErrorStatus.InputFileNotFound;
					continue;
				} finally {
					fileStream?.Dispose();
				}
				// Get the indices of the indvidual events within the bytes list eventBytes
				List<int> allIndices = ((NewFileParser)FileParser).GetEventIndices();


				for (int i = 0; i < allIndices.Count; i++) {
					// Then parse each eventrecord and pull out the item byte into a list

					tempEventRecord = ((NewFileParser)FileParser).ParseEventRecord(allIndices[i]);  // Fill in the event record properties
					
					// eventNumber keeps counting across files and is not reset per file.
					tempEventRecord.EventNumber = eventNumber;

					if (tempEventRecord.EventType.Equals("Continuation record")) {
						int count = tempERs.Count - 1;
						bool appended = false;
						// Same backward search as the old format: the loop ends on an append, or
						// with count below zero when no target record exists.
						do {
							if (tempERs[count].EventType == "Free text" || tempERs[count].EventType == "PC-generated comment") {
								tempERs[count].Details += tempEventRecord.Details;
								appended = true;
							} else --count;

						} while (!appended && count >= 0);

						// If new size > 100 then move that to a split method as well; the pieces take
						// the place of the record they were split from.
						if (appended && tempERs[count].Details.Length > 100) {
							EventRecord trimmedEventRecord = tempERs[count];
							tempERs.RemoveAt(count);
							tempERs.InsertRange(count, this.SplitEventRecord(trimmedEventRecord, eventNumber, 100, new List<EventRecord>()));
						}
					} else {

						// If size > 100 (or other size param) then move that to a split method
						if (tempEventRecord.Details.Length > 100) {
							// tempERs are in new format.  no changes needed
							tempERs = this.SplitEventRecord(tempEventRecord, eventNumber, 100, tempERs);
						} else {
							tempERs.Add(tempEventRecord);
						}
					}
					// Split pieces take the same base eventNumber; SortEventsByTime renumbers them
					// later.
					eventNumber++;
				}
				// Cancellation is checked only between files and is raised as an exception after
				// ErrorStatus is set.
				if (token.IsCancellationRequested) {
					errorCodeClass.ErrorStatus = ErrorStatus.Canceled;
					throw new OperationCanceledException(token);
				}

				// Report previously saved for a snappy ProgressForm update
				progress?.Report(fileIndex);

				// slower update every 200 milliseconds
				if (progressForm != null) UpdateProgressForm(start, fileIndex, fileList, progressForm);
			}

			// Returns a deep copy so later sorting and renumbering do not change the parser's
			// records.
			EventRecords = DeepCopyEventRecords.CopyEventRecords(tempERs);
			return errorCodeClass;
		}

		/// <summary>
		/// Estimates time left from the mean time per file so far: 3 files in 6000 ms with 7 left
		/// gives 14000 ms, shown as 0m 14s.
		/// </summary>
		private void UpdateProgressForm(DateTime startTime, int fileIndex, List<string> fileList, ProgressForm progressForm) {

			double thisTimeMili = (DateTime.Now - startTime).TotalMilliseconds;

			// only update every 200 ms
			if (thisTimeMili - LastReportedElapsedTime > 200) {
				// Calculate estimated time remaining
				int numberOfProcessedFiles = fileIndex + 1;
				int numberOfFilesLeft = fileList.Count - numberOfProcessedFiles;
				int secondsRemaining = (int)((float)thisTimeMili / numberOfProcessedFiles * numberOfFilesLeft / 1000);
				int minutesRemaining = secondsRemaining / 60;
				secondsRemaining %= 60;

				// Update progress form
				progressForm?.lbl_fileStatus.Invoke((Action)(() => {
					progressForm.lbl_fileStatus.Text = string.Format("Processing file {0}/{1}", numberOfProcessedFiles, fileList.Count);
					progressForm.lbl_fileStatus.Refresh();
				}));

				progressForm?.lbl_TimeEstimate.Invoke((Action)(() => {
					progressForm.lbl_TimeEstimate.Text = string.Format("Estimated time remaining: {0}m {1}s", minutesRemaining, secondsRemaining);
					progressForm.lbl_TimeEstimate.Refresh();
				}));

				progressForm?.progressBar1.Invoke((Action)(() => {
					progressForm.progressBar1.Maximum = fileList.Count;
					progressForm.progressBar1.Value = numberOfProcessedFiles;
				}));

				LastReportedElapsedTime = thisTimeMili;

			}

		}


		/// <summary>
		/// Raises FileLoaded with the number of the file loaded.
		/// </summary>
		private void OnUpdateFile(int x) {
			FileLoaded?.Invoke(this, new FileLoadedEventArgs(x));
		}

		/// <summary>
		/// Splits EventRecord records that have a length greater than a constant length specified by the method caller
		/// </summary>
		/// <param name="er">The event record to be split</param>
		/// <param name="count">The original event number that will be used as the base for the newly split records</param>
		/// <param name="maxCharsInLine">The criteria for splitting a record</param>
		/// <param name="eventRecordsTemp">The list that holds the currently unchecked records</param>
		private List<EventRecord> SplitEventRecord(EventRecord er, int count, int maxCharsInLine, List<EventRecord> eventRecordsTemp) {

			// Get a substring of the string built hex bytes (great case: ';' as the delimiter) 
			string details = er.Details; 
			string delimiter = ";";

			// get the index of all matches of the delimiter in the raw details list; if there are none, the EventRecord does not need to be split
			List<int> referencePoints = details.AllIndexesOf(delimiter);
			// A string with no ';' is never split, however long it is.
			if (referencePoints.Count == 0) {
				eventRecordsTemp.Add(er);
				return eventRecordsTemp;
			}

			// plus the first index value as well
			referencePoints.Insert(0, 0);
			// and the last character when text follows the last delimiter, so the last piece keeps it
			if (!string.IsNullOrWhiteSpace(details.Substring(referencePoints.Last() + 1))) referencePoints.Add(details.Length - 1);
			int currentCharPosInOriginalString = 0;
			int startFrom = 0;


			// iterate over referencePoints until the current position + 100 exceeds the length of the string 
			do {
				currentCharPosInOriginalString++;
			} while (referencePoints[currentCharPosInOriginalString] - referencePoints[startFrom] < maxCharsInLine && currentCharPosInOriginalString < referencePoints.Count - 1);
			// Steps back one delimiter when the last step went past the limit, unless that would
			// give an empty piece; one value longer than the limit still makes one oversize piece.
			if (currentCharPosInOriginalString - 1 > startFrom && referencePoints[currentCharPosInOriginalString] - referencePoints[startFrom] > maxCharsInLine)
				currentCharPosInOriginalString--;

			// equal the current selectedPos minus startFrom
			int length = referencePoints[currentCharPosInOriginalString] - referencePoints[startFrom];

			// create the temp detail cut from the end of the original detail
			er.Details = er.Details.Substring(referencePoints[startFrom], length + 1);

			// add the new event to the list
			eventRecordsTemp.Add(er);

			// set startFrom to selectedPos
			startFrom = currentCharPosInOriginalString;

			// create a continuation record for each remaining segment
			for (; startFrom < referencePoints.Count - 1; startFrom = currentCharPosInOriginalString) {

				// create a new event record
				EventRecord temp = new EventRecord();

				// iterate over referencePoints until the current position + maxCharsInLine exceeds the length of the string
				do {
					currentCharPosInOriginalString++;
				} while (referencePoints[currentCharPosInOriginalString] - referencePoints[startFrom] < maxCharsInLine && currentCharPosInOriginalString < referencePoints.Count - 1);
				if (currentCharPosInOriginalString - 1 > startFrom && referencePoints[currentCharPosInOriginalString] - referencePoints[startFrom] > maxCharsInLine)
					currentCharPosInOriginalString--;

				// equal the current selectedPos minus startFrom
				length = referencePoints[currentCharPosInOriginalString] - referencePoints[startFrom];

				// make the temp's each field from the original string and the selectedPos and lastPos
				temp.EventType = "...Continued";
				temp.EventTypeLogRecord = er.EventTypeLogRecord;
				temp.TimeMsFromMidnight = er.TimeMsFromMidnight;
				temp.TimeStamp = er.TimeStamp;
				temp.TimeSource = er.TimeSource;
				temp.Details = details.Substring(referencePoints[startFrom] + 1, length);

				// add the temp event record to the list
				eventRecordsTemp.Add(temp);
			}
			return eventRecordsTemp;
		}
	}
}
