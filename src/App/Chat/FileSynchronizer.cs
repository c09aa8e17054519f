/*
 * Merges files from several source folders into one output folder, keeping for each file name the
 * copy with the latest timestamp. MergeFiles first checks the inputs and the optional manifest
 * path. It then resolves each source path to a folder. For each folder it lists the files with one
 * fixed suffix and compares each one against the same name in every other folder. A file is
 * copied, with any listed companion extensions, when no other folder holds a later copy and the
 * output checks pass. A manifest is written last when a manifest name is given.
 */
using System;
using System.Collections.Generic;

namespace App.Chat
{
	/// <summary>
	/// Merges the newest copies of files from several source folders into one output folder.
	/// </summary>
	public static class FileSynchronizer
	{
		/// <summary>
		/// Copies the files of the source folders into the output folder, skipping files of which another source folder holds a newer copy.
		/// </summary>
		/// <param name="sourcePaths">The source paths to take files from.</param>
		/// <param name="outputPath">The output folder the files are copied to.</param>
		/// <param name="extraFiles">Additional file extensions copied along with each file.</param>
		/// <param name="manifestName">An optional file name within the output folder for the manifest file.</param>
		/// <returns>Returns false if the operation could not be successfully completed.</returns>
		public static bool MergeFiles(string[] sourcePaths, string outputPath, string[] extraFiles, string manifestName)
		{
			if (global::App.Packing.CardListUtil.B(sourcePaths, false) == 0)
			{
				global::App.Packing.Logger.K(null);
				return false;
			}

			if (!global::App.Packing.ResourceBinder.I(outputPath, true))
			{
				return false;
			}

			// When a manifest name is given, a true result from the h check on the manifest's
			// output path stops the whole merge before anything is copied.
			if (global::App.Packing.CardUtil.a(manifestName) && global::App.Packing.ResourceBinder.h(global::App.Packing.PathHelper.a(outputPath, manifestName, false, false), false))
			{
				return false;
			}

			List<string> folders = new List<string>();
			foreach (string sourcePath in sourcePaths)
			{
				string folder;
				// Sources that start with the table prefix go to ResolveArchivePath, which always
				// logs and returns null.
				if (sourcePath?.StartsWith(StringResources.StringTable.GetString92()) == true)
				{
					folder = ResolveArchivePath(sourcePath);
				}
				else
				{
					folder = ResolveFolderPath(sourcePath);
				}
				if (global::App.Packing.CardUtil.a(folder))
				{
					folders.Add(folder);
				}
			}

			if (global::App.Packing.ListUtil.a(folders))
			{
				for (int folderIndex = 0; folderIndex < folders.Count; folderIndex++)
				{
					string folder = folders[folderIndex];

					// A listing error is logged, but the folder's files are still processed.
					List<string> files = global::App.Packing.DirectoryReader.A(folder, new string[] { StringResources.StringTable.GetString93() }, out string error);
					if (error != null)
					{
						global::App.Packing.Logger.h(error);
					}

					if (global::App.Packing.ListUtil.a(files))
					{
						global::App.Packing.Logger.b(StringResources.StringTable.GetString94() + folder);

						foreach (string file in files)
						{
							global::App.Packing.Logger.b(StringResources.StringTable.GetString95() + file);

							string baseName = null;
							// The base name is the file name minus as many trailing characters as
							// the suffix has. For example, a 10-character name with a 4-character
							// suffix gives its first 6 characters. A name no longer than the
							// suffix leaves the base name null.
							if (file?.Length > StringResources.StringTable.GetString93().Length)
							{
								baseName = file.Substring(0, file.Length - StringResources.StringTable.GetString93().Length);
							}

							if (global::App.Packing.CardUtil.a(baseName))
							{
								bool isNewest = true;

								// Every other folder is listed again for each file. A file loses
								// only when both timestamps are present and the other one is
								// strictly later. A missing timestamp or equal ticks keep the
								// file, so with a tie each folder's copy counts as newest, and
								// folders earlier in the list are tried first.
								for (int otherIndex = 0; otherIndex < folders.Count; otherIndex++)
								{
									if (otherIndex != folderIndex)
									{
										string otherFolder = folders[otherIndex];
										if (global::App.Packing.DirectoryReader.A(otherFolder, new string[] { StringResources.StringTable.GetString93() }, out error)?.Contains(file) ?? false)
										{
											DateTime? fileTime = global::App.Packing.ResourceBinder.L(global::App.Packing.PathHelper.a(folder, file, false, false));
											DateTime? otherTime = global::App.Packing.ResourceBinder.L(global::App.Packing.PathHelper.a(otherFolder, file, false, false));

											if (fileTime != null && otherTime != null)
											{
												if (otherTime.Value.Ticks > fileTime.Value.Ticks)
												{
													global::App.Packing.Logger.b(StringResources.StringTable.GetString96() + baseName + StringResources.StringTable.GetString97());
													isNewest = false;
												}
											}
										}
									}
								}

								// A newest file is still skipped when either output check is true;
								// there is one check per suffix on the base name. The skip is
								// logged.
								if (isNewest && !global::App.Packing.ResourceBinder.h(global::App.Packing.PathHelper.a(outputPath, baseName + StringResources.StringTable.GetString49(), false, false), false) && !global::App.Packing.ResourceBinder.h(global::App.Packing.PathHelper.a(outputPath, baseName + StringResources.StringTable.GetString93(), false, false), false))
								{
									global::App.Packing.Logger.B(StringResources.StringTable.GetString98() + baseName);

									bool overwrite = true;
									string sourceFile = global::App.Packing.PathHelper.a(folder, baseName + StringResources.StringTable.GetString93(), false, false);
									string targetFile = global::App.Packing.PathHelper.a(outputPath, baseName + StringResources.StringTable.GetString93(), false, false);

									// Overwrite is always true, both here and for the companion
									// files below.
									global::App.Packing.ResourceBinder.A(sourceFile, targetFile, true, overwrite);

									if (global::App.Packing.CardListUtil.a(extraFiles, false))
									{
										foreach (string extraFile in extraFiles)
										{
											string extension;
											// An entry that starts with the string placed between
											// base name and extension below has only its first
											// character removed.
											if (extraFile?.StartsWith(StringResources.StringTable.GetString39()) == true)
											{
												extension = extraFile.Substring(1);
											}
											else
											{
												extension = extraFile;
											}
											if (global::App.Packing.CardUtil.a(extension))
											{
												string sourceExtra = global::App.Packing.PathHelper.a(folder, baseName + StringResources.StringTable.GetString39() + extension, false, false);
												string targetExtra = global::App.Packing.PathHelper.a(outputPath, baseName + StringResources.StringTable.GetString39() + extension, false, false);

												// Companion files are copied only from the folder of
												// the chosen main file, and only when the h check on
												// them is true.
												if (global::App.Packing.ResourceBinder.h(sourceExtra, false))
												{
													global::App.Packing.ResourceBinder.A(sourceExtra, targetExtra, true, overwrite);
												}
											}
										}
									}
								}
								else
								{
									global::App.Packing.Logger.B(StringResources.StringTable.GetString99() + baseName);
								}
							}
							else
							{
								global::App.Packing.Logger.h(StringResources.StringTable.GetString100() + file);
							}
						}
					}
					else
					{
						global::App.Packing.Logger.g(StringResources.StringTable.GetString101() + folder);
					}
				}
			}

			if (global::App.Packing.CardUtil.a(manifestName))
			{
				global::App.Packing.ResourceBinder.A<global::Layouts.FileManifest>(global::App.Packing.PathHelper.a(outputPath, manifestName, false, false), global::Layouts.FileManifest.k());
			}

			// The result reflects only the early checks; the outcome of individual copies does not
			// change it.
			return true;
		}

		private static string ResolveArchivePath(string path)
		{
			global::App.Packing.Logger.h(StringResources.StringTable.GetString102() + path + StringResources.StringTable.GetString36());
			return null;
		}

		private static string ResolveFolderPath(string path)
		{
			if (global::App.Packing.ResourceBinder.I(path, false)) return path;
			global::App.Packing.Logger.o(null);
			return null;
		}
	}
}
