/*
 * Fetches and caches the current Android activity through Unity's UnityPlayer class, then calls
 * its TakePhoto method with the caller's options; strings given to messgae are passed on to
 * LuaFun.photoCustomHead.
 */
using UnityEngine;
using System.Collections;

public class PhotoManager :MonoBehaviour{
  private AndroidJavaObject m_ANObj = null;  //安卓的类 

  public PhotoManager()  
  {  
  }  

  private bool InitPhotoManager()

  {
    if (m_ANObj == null)  
    {  
      // Any failure reaching the activity leaves the field null, so the lookup is tried again on
      // the next call.
      try  
      {  
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
        m_ANObj = jc.GetStatic<AndroidJavaObject>("currentActivity");  
      }  
      catch {  
        return false;  
      }  
    }  
    if (m_ANObj == null) {
      return false;
    }

    return true;  
  }  


  /*  
   * op:0 为拍照  1为相册选图
   * pathfile 文件路径 不需要写到 文件名 
   * name压缩后的名字
   * picsize压缩后的尺寸
   * quality压缩质量
   * 
   * */  
  public void Open(int op,string pathfile,string name,int picsize,int quality)  
  {   
    // When no activity is available, the request is dropped without any error.
    if(InitPhotoManager()){  
      m_ANObj.Call ("TakePhoto",op,pathfile,name,picsize,quality); 
    }  
  }  

  private void messgae(string str)
  {  
    LuaFun.photoCustomHead.Call(str);
  }  

  private IEnumerator LoadTexture(string name)
  {
    string path = "file://" + Application.persistentDataPath + "/" + name;
    WWW www = new WWW(path);
    while (!www.isDone)
    {

    }
    yield return www;
    LogUtil.GetInstance().WriteGame("com.zalnebex.unityplugins.PhotoActivity end");
  }
}
