/*
 * Builds one combined update package for a build file and clears an issue fix's known-issue fixes
 * before that fix is deleted. Prepare fetches the build's versions, descriptions and issue fixes.
 * It copies entries from each fix archive, then from the build's own archive, into a single zip
 * under a "Minor.Build" root folder, and merges every source Update.xml through mergeUpdateXml. A
 * set of entry names shared across all source archives decides whether a repeated name is skipped,
 * via overwritable, or renamed. A generated build.info and the merged Update.xml are added, and
 * the zip bytes become the process output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using GEst.Common;
using GEst.Expression;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using VCLib.Common;
using VCLib.Entities;
using VCLib.Processes;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
  /// <summary>
  /// Холдер файлов обновления
  /// </summary>
  public class BuildFilesHolder : HolderBase
  {
    public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "BuildFilesHolder");
    /// <summary>
    /// Assigned by the constructor, so it refers to the most recently constructed instance.
    /// </summary>
    public static BuildFilesHolder CurrentHolder;
    
    public BuildFilesHolder()
    {
      this.Description = "Холдер файлов обновления";
      CurrentHolder = this;
    }
    
    public override List<ProcessKey> GetProcessKeys()
    {
      var list = base.GetProcessKeys();
      // Registers GetFixedUpdateProcess on BUILD_FILE objects so that Prepare below builds the
      // package for it.
      list.Add(new ProcessKey("GetFixedUpdateProcess", "DORVEZO.BUILD_FILE"));
      return list;
    }

    public override List<ProcessKey> GetNotifyKeys()
    {
      var list = base.GetNotifyKeys();
      // Subscribes to Delete on ISSUE_FIX so that Notify can clear its linked known-issue fixes.
      list.Add(new ProcessKey("Delete", "DORVEZO.ISSUE_FIX"));
      return list;
    }

    public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
    {
       if (stage == NotifyStage.BeforeProcess)
        {
          if (process.Name == "Delete")
          {
            ISSUE_FIX issueFix = process.Object as ISSUE_FIX;
            if (issueFix != null)
            {
              // Only the known-issue-fix collection is fetched, so RemoveAll works on loaded
              // children; this happens at BeforeProcess, while the issue fix still exists.
              issueFix.FetchAttributes = new PathsCollection(ISSUE_FIX.sicKnownIssueFixes);
              issueFix.Fetch(false);
              issueFix.KnownIssueFixes.RemoveAll();
            }
          }
        }
        // Runs for every stage and process, including ones this override does not handle.
        base.Notify(stage, process, processOutput);
    }

    public override void Prepare(Process process, ProcessOutput processOutput)
    {
      if (process.Name == "GetFixedUpdateProcess")
      {
        BUILD_FILE buildFile = (BUILD_FILE) process.Object;
        // Fetches the version strings and build description, plus each issue fix's number and file
        // description; the build.info text is built from these.
        buildFile.FetchAttributes = new PathsCollection();
        buildFile.FetchAttributes.Add(BUILD_FILE.siaBuildVersion);
        buildFile.FetchAttributes.Add(BUILD_FILE.siaRequiredVersion);
        buildFile.FetchAttributes.Add(BUILD_FILE.siaUpdaterVersion);
        buildFile.FetchAttributes.Add(BUILD_FILE.siaBuildDescription);
        buildFile.FetchAttributes.Add(new GEst.Expression.Path(BUILD_FILE.sicIssueFixes, ISSUE_FIX.siaFixNumber));
        buildFile.FetchAttributes.Add(new GEst.Expression.Path(BUILD_FILE.sicIssueFixes, FILE.siaFileDescription));
        buildFile.Fetch(false);
        // The zip is written to a temporary file and read back whole; the finally block deletes it
        // even when building fails.
        string tempFile = System.IO.Path.GetTempFileName();
        try
        {
          System.Version v = new System.Version(buildFile.BuildVersion.Value);
          string buildVersion = String.Format("{0}.{1}", v.Minor, v.Build);
          using (FileStream fs = File.Create(tempFile))
          {
            // Holds every entry name written so far across all source archives, so duplicates
            // between fixes and the build are detected.
            HashSet<string> entrys = new HashSet<string>();
            using (ZipOutputStream outZipStream = new ZipOutputStream(fs))
            {
              // Compression level on SharpZipLib's 0–9 scale.
              outZipStream.SetLevel(3);
              System.Text.StringBuilder sb = new System.Text.StringBuilder();
              XmlDocument updateXml = new XmlDocument();
              updateXml.AppendChild(updateXml.CreateXmlDeclaration("1.0", "UTF-8", String.Empty));
              // Fixes are copied from last to first, so for skipped duplicates the last fix's copy
              // wins. Each section is inserted at position 0, so the text lists fix 0 first:
              // newline, "=== 12.45.N ===", newline, description.
              for (int i = buildFile.IssueFixes.Count - 1; i >= 0; i--)
              {
                ISSUE_FIX issueFix = (ISSUE_FIX) buildFile.IssueFixes[i];
                appendBuildFiles(buildVersion, entrys, outZipStream, issueFix, ref updateXml);
                sb.Insert(0, issueFix.FileDescription.Value);
                sb.Insert(0, Environment.NewLine);
                sb.Insert(0, String.Format("=== {0}.{1} ===", buildVersion, issueFix.FixNumber.Value));
                sb.Insert(0, Environment.NewLine);
              }
              using (MemoryStream buildOst = new MemoryStream(GetFileContentProcess.Run(buildFile)))
              {
                // The build's own archive is copied after all fixes, so its skippable duplicates
                // lose to files already taken from fixes. Its description ends up before all fix
                // sections.
                appendBuildFiles(buildVersion, entrys, outZipStream, buildFile, ref updateXml);
                sb.Insert(0, buildFile.BuildDescription.Value);
              }
              // Source Update.xml entries are merged rather than copied, so this is the package's
              // only Update.xml.
              ZipEntry entry = new ZipEntry(buildVersion + "/Update.xml");
              outZipStream.PutNextEntry(entry);
              updateXml.Save(outZipStream);
              outZipStream.CloseEntry();
              // The header is prepended in reverse, so the final text reads "[version]", the build
              // label, "[required]", the required Minor.Build, "[updater]", the updater version,
              // "[description]", then the descriptions.
              sb.Insert(0, Environment.NewLine);
              sb.Insert(0, "[description]");
              sb.Insert(0, Environment.NewLine);
              sb.Insert(0, buildFile.UpdaterVersion.Value);
              sb.Insert(0, Environment.NewLine);
              sb.Insert(0, "[updater]");
              System.Version reqVersion = new System.Version(buildFile.RequiredVersion.Value);
              sb.Insert(0, Environment.NewLine);
              sb.Insert(0, String.Format("{0}.{1}", reqVersion.Minor, reqVersion.Build));
              sb.Insert(0, Environment.NewLine);
              sb.Insert(0, "[required]");
              sb.Insert(0, Environment.NewLine);
              sb.Insert(0, buildVersion);
              sb.Insert(0, Environment.NewLine);
              sb.Insert(0, "[version]");
              entry = new ZipEntry(buildVersion + "/build.info");
              outZipStream.PutNextEntry(entry);
              // UTF8Encoding(true) emits a byte-order mark at the start of build.info.
              using (StreamWriter sw = new StreamWriter(outZipStream, new System.Text.UTF8Encoding(true)))
              {
                sw.Write(sb.ToString());
              }
              // Keeps the zip stream from closing fs, which its own using block closes before the
              // bytes are read back.
              outZipStream.IsStreamOwner = false;
              outZipStream.Finish();
            }
          }
          // Read after fs is closed, so all buffered zip data is on disk.
          processOutput[process] = File.ReadAllBytes(tempFile);
        }
        finally
        {
          File.Delete(tempFile);
        }
      }
    }
    
    /// <summary>
    /// Loads the archive bytes for file through GetFileContentProcess.Run and walks its entries.
    /// Update.xml entries are merged into updateXml and other files are copied under root, with
    /// duplicates checked against entrys.
    /// </summary>
    private static void appendBuildFiles(string root, HashSet<string> entrys, ZipOutputStream outZipStream, FILE file, ref XmlDocument updateXml)
    {
      using (MemoryStream inputStream = new MemoryStream(GetFileContentProcess.Run(file)))
      {
        using (ZipInputStream inpZipStream = new ZipInputStream(inputStream))
        {
          byte[] buff = new byte[4096];
          ZipEntry ze = inpZipStream.GetNextEntry();
          while (ze != null)
          {
            // Source build.info entries are dropped because Prepare writes a new one.
            if (!ze.Name.EndsWith("build.info", StringComparison.InvariantCultureIgnoreCase))
            {
              if (ze.Name.EndsWith("Update.xml", StringComparison.InvariantCultureIgnoreCase))
              {
                XmlDocument updateXmlTmp = new XmlDocument();
                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                settings.IgnoreComments = true;
                settings.IgnoreProcessingInstructions = true;
                settings.IgnoreWhitespace = true;
                // Reads the current entry only; comments, processing instructions and whitespace
                // are dropped before merging.
                using (XmlReader reader = XmlReader.Create(inpZipStream, settings))
                {
                  updateXmlTmp.Load(reader);
                }
                mergeUpdateXml(ref updateXml, updateXmlTmp);
              }
              else
              {
                // Replaces the first path segment with root, so "7.3/bin/a.dll" under root "12.45"
                // becomes "12.45/bin/a.dll". Each entry name is expected to contain '/'.
                string entryName = root + ze.Name.Substring(ze.Name.IndexOf('/'));
                if (entrys.Contains(entryName))
                {
                  // Repeated directory entries and overwritable file types are skipped, which
                  // keeps the copy written first.
                  if (!ze.IsFile || overwritable(entryName))
                  {
                    ze = inpZipStream.GetNextEntry();
                    continue;
                  }
                  // Other repeated files are kept under a unique name, so "12.45/cfg/app.config"
                  // becomes "12.45/cfg/app_<guid>.config".
                  entryName = String.Format("{0}/{1}_{2}{3}", entryName.Substring(0, entryName.LastIndexOf('/')),
                    System.IO.Path.GetFileNameWithoutExtension(entryName), Guid.NewGuid(), System.IO.Path.GetExtension(entryName));
                }
                ZipEntry entry = new ZipEntry(entryName);
                // Keeps the source entry's timestamp and declared size.
                entry.DateTime = ze.DateTime;
                entry.Size = ze.Size;
                outZipStream.PutNextEntry(entry);
                StreamUtils.Copy(inpZipStream, outZipStream, buff);
                outZipStream.CloseEntry();
                entrys.Add(entryName);
              }
            }
            ze = inpZipStream.GetNextEntry();
          }
        }
      }
    }

    /// <summary>
    /// Ensures the target has applications/updateserver with xmlUpdate and clientXmlUpdate, and
    /// applications/server with xmlUpdate and deleteItems. It then appends deep copies of the
    /// children of the matching four source nodes. Nothing is de-duplicated, so nodes pile up in
    /// call order.
    /// </summary>
    private static void mergeUpdateXml(ref XmlDocument to, XmlDocument from)
    {
      XmlElement toAppNode = to.SelectSingleNode("applications") as XmlElement;
      if (toAppNode == null)
      {
        toAppNode = (XmlElement) to.AppendChild(to.CreateElement("applications"));
      }
      XmlElement toAppUpdServerNode = toAppNode.SelectSingleNode("updateserver") as XmlElement;
      if (toAppUpdServerNode == null)
      {
        toAppUpdServerNode = (XmlElement) toAppNode.AppendChild(to.CreateElement("updateserver"));
      }
      XmlElement toUpdSrvXmlUpdNode = toAppUpdServerNode.SelectSingleNode("xmlUpdate") as XmlElement;
      if (toUpdSrvXmlUpdNode == null)
      {
        toUpdSrvXmlUpdNode = (XmlElement) toAppUpdServerNode.AppendChild(to.CreateElement("xmlUpdate"));
      }
      XmlElement toUpdSrvClXmlUpdNode = toAppUpdServerNode.SelectSingleNode("clientXmlUpdate") as XmlElement;
      if (toUpdSrvClXmlUpdNode == null)
      {
        toUpdSrvClXmlUpdNode = (XmlElement) toAppUpdServerNode.AppendChild(to.CreateElement("clientXmlUpdate"));
      }
      XmlElement toAppServerNode = toAppNode.SelectSingleNode("server") as XmlElement;
      if (toAppServerNode == null)
      {
        toAppServerNode = (XmlElement) toAppNode.AppendChild(to.CreateElement("server"));
      }
      XmlElement toSrvXmlUpdNode = toAppServerNode.SelectSingleNode("xmlUpdate") as XmlElement;
      if (toSrvXmlUpdNode == null)
      {
        toSrvXmlUpdNode = (XmlElement) toAppServerNode.AppendChild(to.CreateElement("xmlUpdate"));
      }
      XmlElement toSrvDelItemsNode = toAppServerNode.SelectSingleNode("deleteItems") as XmlElement;
      if (toSrvDelItemsNode == null)
      {
        toSrvDelItemsNode = (XmlElement) toAppServerNode.AppendChild(to.CreateElement("deleteItems"));
      }
      // ImportNode is required because these nodes belong to another XmlDocument. A missing or
      // empty source section is skipped.
      XmlElement fromAUXmlNode = from.SelectSingleNode("applications/updateserver/xmlUpdate") as XmlElement;
      if ((fromAUXmlNode != null) && (fromAUXmlNode.ChildNodes.Count > 0))
      {
        foreach (XmlNode node in fromAUXmlNode.ChildNodes)
        {
          toUpdSrvXmlUpdNode.AppendChild(to.ImportNode(node, true));
        }
      }
      XmlElement fromACUXmlNode = from.SelectSingleNode("applications/updateserver/clientXmlUpdate") as XmlElement;
      if ((fromACUXmlNode != null) && (fromACUXmlNode.ChildNodes.Count > 0))
      {
        foreach (XmlNode node in fromACUXmlNode.ChildNodes)
        {
          toUpdSrvClXmlUpdNode.AppendChild(to.ImportNode(node, true));
        }
      }
      XmlElement fromSrvXmlNode = from.SelectSingleNode("applications/server/xmlUpdate") as XmlElement;
      if ((fromSrvXmlNode != null) && (fromSrvXmlNode.ChildNodes.Count > 0))
      {
        foreach (XmlNode node in fromSrvXmlNode.ChildNodes)
        {
          toSrvXmlUpdNode.AppendChild(to.ImportNode(node, true));
        }
      }
      XmlElement fromSrvDelNode = from.SelectSingleNode("applications/server/deleteItems") as XmlElement;
      if ((fromSrvDelNode != null) && (fromSrvDelNode.ChildNodes.Count > 0))
      {
        foreach (XmlNode node in fromSrvDelNode.ChildNodes)
        {
          toSrvDelItemsNode.AppendChild(to.ImportNode(node, true));
        }
      }
    }

    /// <summary>
    /// Treats .dll, .exe, the two .Data.*.xslt suffixes and anything under a /Metadata/ folder as
    /// replaceable. Their duplicates are skipped instead of renamed.
    /// </summary>
    private static bool overwritable(string entryName)
    {
      return entryName.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase) ||
        entryName.EndsWith(".exe", StringComparison.InvariantCultureIgnoreCase) ||
        entryName.EndsWith(".Data.MSSQL2000.xslt", StringComparison.InvariantCultureIgnoreCase) ||
        (entryName.IndexOf("/Metadata/", StringComparison.InvariantCultureIgnoreCase) != -1) ||
        (entryName.EndsWith(".Data.POSTGRE.xslt", StringComparison.InvariantCultureIgnoreCase));
    }
  }
}
