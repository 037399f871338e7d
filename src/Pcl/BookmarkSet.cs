/*
 * Parses PDF COS objects from tokens read off a PdfStream: an AspectStack tokenizer built on the
 * same stream fills a caller-supplied byte buffer with each token, reports its kind as a
 * DatabaseQueue value and returns its length, or a negative value once tokens run out.
 * ParseIndirectObject reads a header of two integers, then dispatches to ParseArray or
 * ParseDictionaryEntries, which recurse into each other for nested values. When a stream follows,
 * it reads the raw bytes from that same stream position with ReadStreamData. Strings and stream
 * data pass through the security handler, keyed by the two header integers, and any unexpected
 * token makes the parse return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;
using Mivoza.Pdf.Core.Security;

namespace Mivoza.Pdf.Pcl
{
	/// <summary>
	/// Keeps one tokenizer bound to the stream, so token reads and ReadStreamData share one read
	/// position and parsing must be strictly sequential.
	/// </summary>
	internal class BookmarkSet
	{
		private PdfStream optionsSet;
		private AspectStack managerInstance;
		/// <summary>
		/// Decrypts string tokens and stream data; it starts as a RegistryTable and can be replaced
		/// through SecurityHandler.
		/// </summary>
		private PdfSecurityHandler timerCount;

		/// <summary>
		/// The tokenizer is created on this same stream, so every token it reads advances the
		/// position that ReadStreamData later reads raw bytes from.
		/// </summary>
		internal BookmarkSet(PdfStream optionsSet)
		{
			this.optionsSet = optionsSet;
			managerInstance = new AspectStack(optionsSet);
			timerCount = new RegistryTable();
		}

		internal PdfStream Stream 
		{
			get { return optionsSet; }
		}

		internal AspectStack Tokenizer 
		{
			get { return managerInstance; }
		}
	
		internal PdfSecurityHandler SecurityHandler
		{
			get 
			{	
				return timerCount; 
			
			}
			set { timerCount = value; }
		}
				
		/// <summary>
		/// In the parsers the parameters shadow the fields: optionsSet is the token byte buffer,
		/// and managerInstance and timerCount are the header integers passed to Decrypt, while
		/// this.managerInstance is the tokenizer and this.timerCount the security handler. It is
		/// called after the array-start token, reads until the end token, and returns null on a
		/// disallowed token or when tokens run out.
		/// </summary>
		internal PdfCosArray ParseArray(byte[] optionsSet, long managerInstance, int timerCount)
		{
			// Integer tokens are held back, at most two at a time, because two integers followed
			// by the token labelled realnumber form one DockingPaneProvider instead of two
			// numbers.
			int param1 = 0;
			int param2 = 0;
			int paramcnt = 0;
			DatabaseQueue op;
			int len;

			PdfCosArray ret = new PdfCosArray();

			while ((len  = this.managerInstance.ListResource(optionsSet, out op)) >= 0)
			{
				switch (op)
				{
					case DatabaseQueue.optionsSet:  // integer
					case DatabaseQueue.timerCount:   // realnumber
						break;

					// Any other token means the pending integers were plain values, so they are
					// flushed in order before the token itself is handled.
					default:
						if (paramcnt > 0) ret.Add(new PdfCosNumber(param1));
						if (paramcnt > 1) ret.Add(new PdfCosNumber(param2));
						paramcnt = 0;
						break;
				}
				// When a third integer arrives, the oldest pending one can no longer be part of a
				// pair, so it is emitted and the newer one shifts down. For 1 2 3 ] this emits 1
				// and keeps 2 and 3, and the end token flushes them, giving [1 2 3].
				if (op == DatabaseQueue.optionsSet && paramcnt == 2)  // reduce!
				{
					ret.Add (new PdfCosNumber(param1));
					param1 = param2;					
					paramcnt--;
				}
				switch (op)
				{
					// These tokens may not appear inside an array, so the whole parse fails.
					case DatabaseQueue.previousManager:
					case DatabaseQueue.currentLine:
					case DatabaseQueue.queryID:
					case DatabaseQueue.cancelPosition:
					case DatabaseQueue.previousLock:
					case DatabaseQueue.nodeToken:
						return null;

					case DatabaseQueue.firstId:     // end of array
						// The array was just built from the source, so it is marked unmodified.
						ret.IsModified = false;
						return ret;

						/* Stack Operation */
					case DatabaseQueue.optionsSet:  // integer
						if (paramcnt == 0) param1 = (int)VectorDictionary.ParseNumber(optionsSet, 0, len);
						if (paramcnt == 1) param2 = (int)VectorDictionary.ParseNumber(optionsSet, 0, len);
						paramcnt++;
						break;

					case DatabaseQueue.timerCount:   // realnumber
						// This token is valid only directly after two integers; for 5 0 followed
						// by it, the array gets DockingPaneProvider(5, 0) in place of the two
						// numbers.
						if (paramcnt != 2) return null;
						ret.Add(new DockingPaneProvider(param1, param2));
						paramcnt = 0;
						break;

					case DatabaseQueue.firstLine: // start PDF array
						{
							// Nested arrays and dictionaries share the tokenizer and receive the
							// same header integers for decryption.
							PdfCosArray ar = ParseArray(optionsSet, managerInstance, timerCount);

							if (ar == null) return null;
                            ret.Add(ar);
						}

						break;

					case DatabaseQueue.parentLock: // start PDF dictionary
						{
							PdfCosDictionary dict = ParseDictionary(optionsSet, managerInstance, timerCount);
							if (dict == null) return null;

							ret.Add(dict);

						}
						break;

					case DatabaseQueue.rootFont:    // Name
						// Names get a leading slash before being looked up through PdfNames.
						ret.Add(PdfNames.GetMatchingName("/" + PageService.Instance.Decode(optionsSet, 0, len)));
						break;

					case DatabaseQueue.managerInstance:    // Number
						ret.Add(new PdfCosNumber(VectorDictionary.ParseNumber(optionsSet, 0, len)));
						break;

					case DatabaseQueue.lineCollection:    // encoded Binary Data
						{
							// The token is copied out because the next token overwrites the
							// buffer; a null result from Decrypt becomes an empty string.
							byte[] data = new byte[len];
							Array.Copy(optionsSet, data, len);

							data = this.timerCount.Decrypt(data, (int)managerInstance, timerCount);
							if (data == null) data = new byte[0];
                            
							// The text comes from the decrypted bytes, and the same bytes are kept
							// as BinaryValue.
							PdfCosString result	= new PdfCosString(VectorDictionary.DecodeString(data, 0, data.Length));
							result.BinaryValue = data;
							ret.Add(result);

							break;
						}    
                        
					case DatabaseQueue.handlerSet:    // true
						ret.Add(new PdfCosBoolean(true));
						break;
                    
					case DatabaseQueue.namesList:   // false
						ret.Add(new PdfCosBoolean(false));
						break;

					case DatabaseQueue.optionsToken:   // null
						ret.Add(PdfCosNull.Instance);
						break;

					default:
						return null;
				}
			}
			;

			// This is reached only when the tokens run out before the end token.
			return null;
		}

		internal PdfCosDictionary ParseDictionary(byte[] optionsSet, long managerInstance, int timerCount)
		{
			Dictionary<PdfCosName, PdfCosObject> dict = ParseDictionaryEntries(optionsSet, managerInstance, timerCount);
			return new PdfCosDictionary(dict);
		}

		/// <summary>
		/// It is called after the dictionary-start token and reads key/value pairs until the end
		/// token or an ID keyword. It returns null if a key is not a name, a value is not allowed
		/// or the tokens run out. A repeated key keeps its last value.
		/// </summary>
		internal Dictionary<PdfCosName, PdfCosObject> ParseDictionaryEntries(byte[] optionsSet, long managerInstance, int timerCount)
		{
			DatabaseQueue op;
			string key  = null;
			PdfCosObject val = null;

			// get key
			
			int len;
			int param1;
			int param2;
			bool run = true;
				
			Dictionary<PdfCosName, PdfCosObject> dict = new Dictionary<PdfCosName, PdfCosObject>();
    
			while ((len = this.managerInstance.ListResource(optionsSet, out op))>= 0)
			{
				
				run=true;
				// The inner loop lets a token already read as lookahead be handled as the next key
				// without reading a new one; run is set again only on that path.
				while (run)
				{
					run = false;
					if (op == DatabaseQueue.cancelPosition)  return dict;
					if (op == DatabaseQueue.windowCount && len == 2 && optionsSet[0] == 'I' && optionsSet[1] == 'D')	return dict;

					if (op != DatabaseQueue.rootFont) return null;
	
					// The key text is kept without its slash, which is added when the name is
					// looked up.
					key = PageService.Instance.Decode(optionsSet, 0, len);        

					len = this.managerInstance.ListResource(optionsSet, out op);
					if (len < 0) return null;
					// get value
					switch (op)
					{
						case DatabaseQueue.firstLine: // start of PDF array
							val = ParseArray(optionsSet, managerInstance, timerCount);
							if (val == null) return null;
							break;

						case DatabaseQueue.parentLock: // start PDF dictionary
							val = ParseDictionary(optionsSet, managerInstance, timerCount);
							if (val == null) return null;
							break;

						case DatabaseQueue.rootFont:    // Name given, handle it
							val = PdfNames.GetMatchingName("/" + PageService.Instance.Decode(optionsSet, 0, len));
							break;

						case DatabaseQueue.managerInstance:  // Number
							val = new PdfCosNumber(VectorDictionary.ParseNumber(optionsSet, 0, len));
							break;

						case DatabaseQueue.lineCollection:    // encoded Binary Data
							{
								byte[] data = new byte[len];
								Array.Copy(optionsSet, data, len);
								data = this.timerCount.Decrypt(data, (int)managerInstance, timerCount);
                        
								val	= new PdfCosString(VectorDictionary.DecodeString(data, 0, data.Length));
								(val as PdfCosString).BinaryValue = data;
								break;
							}
                        
						case DatabaseQueue.handlerSet:    // true
							val = new PdfCosBoolean(true);
							break;
                    
						case DatabaseQueue.namesList:   // false
							val = new PdfCosBoolean(false);
							break;

						case DatabaseQueue.optionsToken:   // null
							val = PdfCosNull.Instance;
							break;

						// An integer value needs one token of lookahead to tell a plain number
						// from an integer pair.
						case DatabaseQueue.optionsSet:
							param1 = (int)VectorDictionary.ParseNumber(optionsSet, 0, len);
							len = this.managerInstance.ListResource(optionsSet, out op);
							if (len < 0) return null;
							
							// Here the next token already starts another key or ends the entries,
							// so the integer is stored alone and continue reruns the inner loop on
							// that lookahead token. For /Length 12 /Filter, 12 is stored and
							// /Filter becomes the next key.
							if (op == DatabaseQueue.cancelPosition || op == DatabaseQueue.rootFont ||
								(op == DatabaseQueue.windowCount && len == 2 && optionsSet[0] == 'I' && optionsSet[1] == 'D'))
							{
								PdfCosName keyName = PdfNames.GetMatchingName("/" + key);
								dict[keyName] = new PdfCosNumber(param1);
								run = true;
								continue;
							}

							// Two integers followed by the token labelled realnumber become one
							// DockingPaneProvider; any other sequence fails the parse.
							if (op == DatabaseQueue.optionsSet)
							{
								param2 = (int)VectorDictionary.ParseNumber(optionsSet, 0, len);
                                
								len = this.managerInstance.ListResource(optionsSet, out op);
								if (len < 0) return null;

								if (op == DatabaseQueue.timerCount)
								{
									val = new DockingPaneProvider(param1, param2);
									break;
								}

							}
							return null;

						default:
							return null;
					}
    
					PdfCosName nameKey = PdfNames.GetMatchingName("/" + key);
					dict[nameKey] = val;
				
					key = null;
					val = null;

				}
			}
			
			return null;
		}

		/// <summary>
		/// Reads one value. Arrays and dictionaries here are parsed with both header integers set
		/// to zero, and string tokens are decoded without decryption. A dictionary becomes a
		/// container with DisconnectPane and GenerateXmlFile set to managerInstance.
		/// </summary>
		internal PdfCosObject ParseObject(byte[] optionsSet, int managerInstance)
		{
			DatabaseQueue op;
			PdfCosObject ret = null;

			int len = this.managerInstance.ListResource(optionsSet, out op);

			if (len < 0) return null;

			switch (op)
			{
				case DatabaseQueue.firstLine: // PDF array begin
					ret = ParseArray(optionsSet, 0, 0);
					if (ret == null) return null;
					break;

				case DatabaseQueue.parentLock: // PDF dictionary begin
					Dictionary<PdfCosName, PdfCosObject> dict = ParseDictionaryEntries(optionsSet, 0, 0);
					if (dict == null) return null;
					ret = new PdfCosDictionaryContainer(dict);
					(ret as PdfCosDictionaryContainer).DisconnectPane = managerInstance;
					(ret as PdfCosDictionaryContainer).GenerateXmlFile = managerInstance;
					break;

				case DatabaseQueue.rootFont:    // Name
					ret = PdfNames.GetMatchingName("/" + PageService.Instance.Decode(optionsSet, 0, len));
					break;

				case DatabaseQueue.optionsSet:   // Integer
				case DatabaseQueue.managerInstance:  // Number
					ret = new PdfCosNumber(VectorDictionary.ParseNumber(optionsSet, 0, len));
					break;

				case DatabaseQueue.lineCollection:    // encoded Binary Data
					ret = new PdfCosString(VectorDictionary.DecodeString(optionsSet, 0, len));
					break;
                    
				case DatabaseQueue.handlerSet:    // true
					ret = new PdfCosBoolean(true);
					break;
                    
				case DatabaseQueue.namesList:   // false
					ret = new PdfCosBoolean(false);
					break;

				case DatabaseQueue.optionsToken:   // null
					ret = new PdfCosNull();
					break;

				default:
					return null;
			}

			return ret;
		}

		// Get an COS operant from stream 
		// used inside stream dictionaries
		internal PdfCosObject ParseIndirectObject(byte[] optionsSet)
		{
			PdfCosObject ret = null;
			// These hold the two header integers: the first sets DisconnectPane and
			// GenerateXmlFile, the second sets GenerationNumber, and both key decryption. The
			// header must be integer, integer, then the currentLine token.
			long mgrnmb = 0;
			int timercnt = 0;
			long filepos = 0;

			DatabaseQueue op;
			int len;
			PdfBlockStream strmbuffer = null;

			// get parent
			if ((len = managerInstance.ListResource(optionsSet, out op)) < 0) return null;
			if (op != DatabaseQueue.optionsSet) return null;
			mgrnmb = (int)VectorDictionary.ParseNumber(optionsSet, 0, len);


			if ((len = managerInstance.ListResource(optionsSet, out op)) < 0) return null;
			if (op != DatabaseQueue.optionsSet) return null;
			timercnt = (int)VectorDictionary.ParseNumber(optionsSet, 0, len);

			if ((len = managerInstance.ListResource(optionsSet, out op)) < 0) return null;
			if (op != DatabaseQueue.currentLine) return null;

			// get key or operant
			if ((len = managerInstance.ListResource(optionsSet, out op)) < 0) return null;
			// This is set when parsing the value has already read the token that follows it, so
			// that token is not read again below.
			bool noconsume = false;         

			switch (op)
			{
				case DatabaseQueue.firstLine: // start of PDF array
					ret = ParseArray(optionsSet, mgrnmb, timercnt);
					if (ret == null) return null;
					break;

				case DatabaseQueue.parentLock: // start PDF dictionary
					ret = ParseDictionary(optionsSet, mgrnmb, timercnt);
					if (ret == null) return null;
					break;

				case DatabaseQueue.rootFont:    // Name
					ret = PdfNames.GetMatchingName("/" + PageService.Instance.Decode(optionsSet, 0, len));
					break;

				case DatabaseQueue.managerInstance:    // Number        
					ret = new PdfCosNumber(VectorDictionary.ParseNumber(optionsSet, 0, len));
					break;

				case DatabaseQueue.lineCollection:    // encoded Binary Data
					byte[] data = new byte[len];
					Array.Copy(optionsSet, data, len);
					data = timerCount.Decrypt(data, (int)mgrnmb, timercnt);
                        
					ret	= new PdfCosString(VectorDictionary.DecodeString(data, 0, data.Length));
					break;
                    
				case DatabaseQueue.handlerSet:    // true
					ret = new PdfCosBoolean(true);
					break;
                    
				case DatabaseQueue.namesList:   // false
					ret = new PdfCosBoolean(false);
					break;

				case DatabaseQueue.optionsToken:   // null
					ret = PdfCosNull.Instance;
					break;

				// If the next token is the stream-start or queryID token, the integer is the whole
				// value and that token is reused. Two integers followed by the realnumber-labelled
				// token make a DockingPaneProvider, and anything else fails.
				case DatabaseQueue.optionsSet:		// that should be length of a stream
					int summand = (int)VectorDictionary.ParseNumber(optionsSet, 0, len);

					len = managerInstance.ListResource(optionsSet, out op);
					if (len < 0) return null;

					if (op == DatabaseQueue.variableMap	|| op == DatabaseQueue.queryID)
					{
						ret = new PdfCosNumber(summand);
						noconsume = true;

						break;
					}
			
					if (op == DatabaseQueue.optionsSet)
					{
						int param2 = (int)VectorDictionary.ParseNumber(optionsSet, 0, len);
                                
						len = managerInstance.ListResource(optionsSet, out op);
						if (len < 0) return null;

						if (op == DatabaseQueue.timerCount)
						{
							ret = new DockingPaneProvider(summand, param2);
							break;
						}
					}
					return null;

				// A queryID token right after the header yields a null object, and the same token
				// serves as the trailing token.
				case DatabaseQueue.queryID:   
					ret = PdfCosNull.Instance;
					noconsume = true;

					break;

				default:
					return null;
			}

			if (!noconsume)
			{
				if ((len = managerInstance.ListResource(optionsSet, out op)) < 0 ) return null;
			}
			// Construct a Stream if a stream is found
			// as we have no chance to put the stream to the dictionary afterwards
			// and to avoid a dual dictionary       
			if (op == DatabaseQueue.variableMap) // got stream begin
			{
				// This skips spaces after the stream-start token, then a CR or a CR LF pair, so
				// filepos points at the first data byte; a lone LF is taken by the first read.
				int b = this.optionsSet.ReadByte();     // consume EOL
				while (b == 32) b = this.optionsSet.ReadByte();
				if (b == 13)
				{
					b = this.optionsSet.Peek();
					if (b == 10) b = this.optionsSet.ReadByte();
				}
				filepos = this.optionsSet.Position;

				// Stream data is read only when the dictionary gives a Length; without one,
				// strmbuffer stays null.
				int streamdatalen = (ret as PdfCosDictionary).GetIntegerOrDefault(PdfNames.Length, -1);  // look for length
				if (streamdatalen >= 0) 
				{
					strmbuffer = ReadStreamData(streamdatalen, (int)mgrnmb, timercnt, timerCount.StreamHandler(ret as PdfCosDictionary), optionsSet); // get the stream data
				}
			}
			else
			{
				if (op == DatabaseQueue.queryID)
				{
					filepos = 0;
				}
				else filepos = 0;
			}

			// A zero filepos marks a dictionary with no stream data, which becomes a plain
			// container; otherwise the buffer and data offset are attached to a stream object.
			if (ret.Type == PdfCosObjectType.Dictionary)
			{
				PdfCosDictionaryContainer dict = null;
				if (filepos>0)
				{
					dict = (ret as PdfCosDictionary).ToStream();
					(dict as PdfCosStream).InternalStream = strmbuffer;
					(dict as PdfCosStream).DataOffset = filepos;
				}
				else
				{
					dict = (ret as PdfCosDictionary).ToDictionaryContainer();
				}
				dict.DisconnectPane = mgrnmb;
				dict.GenerateXmlFile = mgrnmb;
				dict.GenerationNumber = timercnt;

				ret = dict;
			}
			
			return ret;
		}


		/// <summary>
		/// Reads len raw bytes in chunks no larger than buffer, which is reused as scratch space,
		/// and stops early when a read returns less than asked. For len 10000 and a 4096-byte
		/// buffer, the reads are 4096, 4096 and 1808. The collected bytes are rewound and decrypted
		/// with coding and the two header integers.
		/// </summary>
		internal PdfBlockStream ReadStreamData(int len, int mgrnmb, int timercnt, PdfSecurityHandler coding, byte[] buffer)
		{
			PdfBlockStream strmbuffer = new PdfBlockStream();

			int chunk = 0;
            int rlen = 0;
			do
			{
                chunk = buffer.Length < len ? buffer.Length : len;
				rlen = this.optionsSet.Read(buffer, 0, chunk);
				strmbuffer.Write(buffer, 0, rlen);
                len -= rlen;
			}
			while (len > 0 && chunk == rlen);
                
			strmbuffer.Position = 0;
			strmbuffer = coding.Decrypt(strmbuffer, mgrnmb, timercnt) as PdfBlockStream;

			return strmbuffer;
		}
	}
}
