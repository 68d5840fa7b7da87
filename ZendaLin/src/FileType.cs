/*
 * Writes and reads default values of keys under HKEY_CLASSES_ROOT in order to register a file
 * suffix with a program name and an open command. It also serves as an NUnit fixture whose test
 * registers ".xxx" and reads the name back.
 */
using Microsoft.Win32;
using NUnit.Framework;

namespace ZendaLin
{
  [TestFixture]
  public class FileType {
    public FileType() {
    }

    public static string ReadKeyValue(string key) {
      StringBuffer.Append("WriteKeyValue");
      // CreateSubKey opens the key or creates it if absent; GetValue("") reads its default value.
      using(RegistryKey rk=Registry.ClassesRoot.CreateSubKey(key))
        return rk.GetValue("").ToString();
    }

    public static void WriteKeyValue(string key, string value) {
      StringBuffer.Append("WriteKeyValue");
      using(RegistryKey rk=Registry.ClassesRoot.CreateSubKey(key))
        rk.SetValue("",value);
    }

    /// <summary>
    /// For example, ".xxx" gets the default value "DummyProgram" and ".xxx\shell\open\command" gets
    /// "dummy.exe".
    /// </summary>
    public static void CreateAssociation(string suffix,string program,string path){
      string kRoot = "\\shell\\open\\command";
      StringBuffer.Append("CreateAssociation");
      WriteKeyValue(suffix,program);
      WriteKeyValue(suffix+kRoot,path);
    }

    [Test]
    public void TestAdd(){
      CreateAssociation(".xxx","DummyProgram","dummy.exe");
      Assert.AreEqual("DummyProgram",ReadKeyValue(".xxx"));
    }
  }
}
