/*
 * Static helpers on a MonoBehaviour that keeps no state of its own, so each call queries the scene
 * again. They log with a fixed prefix, dump hierarchies and the UI element under a click, scan the
 * active GameObjects to rewrite Text labels or hide objects by name, sprite or image depth, and
 * call static Java methods on one Android class for ads, video, banners, feeds, login and exit.
 * Many scene helpers act only when the loaded scene name matches the one given. Most methods catch
 * their own exceptions, so a failure is logged, ignored or turned into a 0 or false return.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Util : MonoBehaviour {
    /// <summary>
    /// Every log line goes through Debug.Log with the same "game&gt;&gt;" prefix, so output from
    /// these helpers can be filtered.
    /// </summary>
    public static void fLog(string data) {
        Debug.Log("game>>" + data);
    }

    /// <summary>
    /// GetComponentsInChildren includes the root itself and, by default, only active objects. After
    /// one header line, each entry is logged either as [Text] with its string or as [Other] with
    /// its tag.
    /// </summary>
    public static void showComs(Transform transform, string fname)
    {
        
        try
        {
            Transform[] trans = transform.GetComponentsInChildren<Transform>();
            // A root transform has a null parent, which string concatenation turns into an empty
            // segment.
            fLog(fname + ":" + transform.GetInstanceID() + "," + transform.parent + "." + transform.tag + "," + transform.name + "=" + trans.Length);
            for (int i = 0; i < trans.Length; i++)
            {
                string name = trans[i].gameObject.name;
                Text tex = trans[i].GetComponent<Text>();
                if (tex != null)
                {
                    fLog(fname + ":[Text]" + tex.GetInstanceID().ToString() + "," + name + ";" + tex.text);
                }
                else
                {
                    fLog(fname + ":[Other]" + trans[i].GetInstanceID().ToString() + "," + name + ";" + trans[i].tag);
                }
            }

        }
        catch (System.Exception e)
        {
            // Any exception, such as a null transform, is logged instead of being thrown to the
            // caller.
            fLog(e.ToString());
        }
    }

    public static void Recursive(GameObject parentGameObject)
    {
        // Enumerating a Transform yields only its direct children, so grandchildren are not
        // logged.
        foreach (Transform child in parentGameObject.transform)
        {
            Util.fLog(child.name);
        }
    }
    public static GameObject OnePointColliderObject()
    {
        //判断一下屏幕点击的点
        GameObject gameObject = EventSystem.current.currentSelectedGameObject;

        // Builds a pointer event at the current mouse position. EventSystem.current must be set,
        // or this line throws.
        PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        //初始化鼠标点击的位置
        pointerEventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        //创建一个射线检测列表用于检测射线的碰撞
        List<RaycastResult> results = new List<RaycastResult>();
        //利用射线抛出一下当前位置下的UI
        EventSystem.current.RaycastAll(pointerEventData, results);
        // RaycastAll sorts its hits nearest first, so index 0 is the frontmost UI element under
        // the pointer.
        if (results.Count > 0)
        {
            //返回第一个UI，也就是射线最接近屏幕的UI物体
            fLog("count="+results.Count);
            return results[0].gameObject;
        }
        //否则返回空
        return null;
    }
    public static void showAllGameObj() {
        // FindObjectsOfType returns only active objects. Each one is logged and then its subtree
        // as well, so nested objects show up once for themselves and again under each ancestor.
        GameObject[] objects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject o in objects)
        {
            try {

                string info  = Application.loadedLevelName+","+o.name + "," + o.tag + ",";
                Text text = o.GetComponent<Text>();
                if (text != null)
                {
                    info += "text=" + text.text + ",";
                }
                Image img = o.GetComponent<Image>();
                if (img != null)
                {
                    info += "image=" + img.name + ",";
                    Sprite sp = img.sprite;
                    if (sp != null) {
                        info += "spriteStr=" + sp.name;
                    }
                }
                fLog(info);
                Util.showComs(o.transform, o.name);
            } catch (System.Exception e) {
            }
        }
    }
    /// <summary>
    /// Scans every active Text. An exact "ttt" becomes "tt", and the result is 1 if any text equals
    /// the fixed label checked below, otherwise 0.
    /// </summary>
    public static int setVal(bool isShow) {
        int val = 0;
        GameObject[] objects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject o in objects)
        {
            try {
            
                Text text = o.GetComponent<Text>();
                if (text != null) {
                    if (text.text == "ttt")
                    {
                        text.text = "tt";
                    }
                    if (text.text == "返回") {
                        val = 1;
                    }
                    // Logs each Text, so one call writes a line for every active label in the
                    // scene.
                    fLog(Application.loadedLevelName + ">>" + text.name + "=" + text.text);
                }
            } catch (System.Exception e) {
                fLog("SetHdata Error:" + e.Message);
            }
        }
        return val;
    }
    /// <summary>
    /// Returns true if at least one label was replaced. A match on an object's own Text ends the
    /// whole scan. A match deeper in its subtree ends only that subtree, and the scan goes on to
    /// the next object, so several objects can be rewritten in one call.
    /// </summary>
    public static bool setValByText(string checkText, string toText) {
        bool replaced = false;
        try
        {
            GameObject[] objects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
            foreach (GameObject o in objects)
            {
                try
                {
                    Text text = o.GetComponent<Text>();
                    if (text != null && text.text == checkText)
                    {
                        text.text = toText;
                        replaced = true;
                        // This break leaves the outer loop over all objects, not only the current
                        // object.
                        break;
                    }
                }
                catch (System.Exception e)
                {
                }
                try
                {
                    foreach (Transform t in o.GetComponentsInChildren<Transform>())
                    {
                        Text text = t.GetComponent<Text>();
                        if (text != null && text.text == checkText)
                        {
                            text.text = toText;
                            replaced = true;
                            // This break leaves only the subtree loop. The outer loop continues
                            // with the next object.
                            break;
                        }
                    }
                }
                catch (System.Exception e) { }
            }
        }
        catch (System.Exception e) {
        }
        return replaced;
    }
    /// <summary>
    /// Within the subtree, every Text that is exactly "resume" gets the fixed replacement label.
    /// The root name and the number of transforms are logged first.
    /// </summary>
    public static void modifTe(Transform transform) {
        try {
            string name = transform.name;
            Transform[] trans = transform.GetComponentsInChildren<Transform>();
            fLog(name + "," + trans.Length);
            for (int i = 0; i < trans.Length; i++)
            {
                
                Text tex = trans[i].GetComponent<Text>();
                if (tex != null) {
                    if (tex.text == "resume") {
                        tex.text = "继  续";
                    }
                }
                
            }
        } catch (System.Exception e) {
        }
    }
    public static int  getVstatus() {
        try
        {
            // Each bridge call builds a new AndroidJavaClass. Any exception, for example outside
            // Android or when the class is missing, makes this return 0, so 0 cannot be told apart
            // from a Java result of 0.
            AndroidJavaClass bridge = new AndroidJavaClass("com.obterel.comms.MyGet");
            return bridge.CallStatic<int>("getShowAdStatus");
        } catch (System.Exception e) { }
        return 0;
    }
    /// <summary>
    /// Asks the Java side to show an ad. A failure is only logged.
    /// </summary>
    public static void showAd() {
        try
        {
            AndroidJavaClass bridge = new AndroidJavaClass("com.obterel.comms.MyGet");
            bridge.CallStatic("showAd");
        }
        catch (System.Exception e)
        {
            fLog("showIns error:" + e.Message);
        }
    }
    public static void exit() {
        try
        {
            AndroidJavaClass bridge = new AndroidJavaClass("com.obterel.comms.MyGet");
            bridge.CallStatic("exit");
        }
        catch (System.Exception e)
        {
            fLog("exit error:" + e.Message);
        }
    }
    /// <summary>
    /// True means only that the Java call returned without an exception. It says nothing about
    /// whether a video played.
    /// </summary>
    public static bool viewVid() {
        try
        {
            AndroidJavaClass bridge = new AndroidJavaClass("com.obterel.comms.MyGet");
            bridge.CallStatic("viewVideo");
            return true;
        }
        catch (System.Exception e)
        {
            fLog(">>exit error:" + e.Message);
        }
        return false;
    }
    public static void showBan(int flag) {

        try
        {
            AndroidJavaClass bridge = new AndroidJavaClass("com.obterel.comms.MyGet");
            // The int is boxed into the argument array and passed as the Java method's only
            // parameter.
            bridge.CallStatic("showBan", new object[] { flag });
        }
        catch (System.Exception e)
        {
            fLog("showBan error:" + e.Message);
        }
        
    }

    /// <summary>
    /// Returns the int from the Java method, or 0 on any exception.
    /// </summary>
    public static int login() {
        try
        {
            AndroidJavaClass bridge = new AndroidJavaClass("com.obterel.comms.MyGet");
            return bridge.CallStatic<int>("login");
        }
        catch (System.Exception e)
        {
            fLog("login error:" + e.Message);
        }
        return 0;
    }
    public static void hide(string name) {
        try {
            // GameObject.Find matches only active objects and returns the first match, so
            // duplicates with the same name stay visible.
            GameObject t = GameObject.Find(name);
            if (t != null)
            {
                t.SetActive(false);
            }
        } catch (System.Exception e) {
        }
    }
    public static void hideByAn(string aname, string name) {
        try {
            // Hides nothing unless the loaded scene name equals aname exactly.
            if (Application.loadedLevelName == aname)
            {
                GameObject t = GameObject.Find(name);
                if (t != null) {
                    t.SetActive(false);
                }
            }
        } catch (System.Exception e) {
        }
    }
    /// <summary>
    /// Deactivates only the first active object whose Image has the given depth, then stops.
    /// Graphic.depth is -1 for a graphic that has not been drawn, so passing -1 hits an undrawn
    /// image.
    /// </summary>
    public static void hideByAnImg(string aname, int depth) {
        try {
            if (Application.loadedLevelName == aname) {
                GameObject[] objects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
                foreach (GameObject o in objects)
                {
                    Image img = o.GetComponent<Image>();
                    if (img != null) {
                        if (img.depth == depth) {
                            o.SetActive(false);
                            break;
                        }
                    }
                }
            }
        } catch (System.Exception e) {
        }
    }
    public static void hideByAnImgSprite(string aname, string sprite_name)
    {
        try
        {
            // An empty aname applies this to every scene. The try wraps the whole loop, so one
            // exception stops the remaining objects and only the message is logged.
            if (aname == "" || Application.loadedLevelName == aname)
            {
                GameObject[] objects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
                foreach (GameObject o in objects)
                {
                    Image img = o.GetComponent<Image>();
                    if (img != null)
                    {
                        // sprite_name is a comma-terminated list, so each entry needs a trailing
                        // comma. A sprite matches only a whole entry: for "ab," a sprite named "b"
                        // does not match.
                        if (img.sprite != null && ("," + sprite_name).IndexOf("," + img.sprite.name + ",")>=0)
                        {
                            // There is no break here, so every object with a listed sprite is
                            // deactivated, including all of its children.
                            o.SetActive(false);
                        }
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            fLog("Error:"+e.Message);
        }
    }
    /// <summary>
    /// Meant to be called every frame. It acts only on the frame the primary button goes down, then
    /// logs the scene, the frontmost UI object's name, tag, text, image and sprite, and its
    /// subtree.
    /// </summary>
    public static void showClick() {
        if (Input.GetMouseButtonDown(0))
        {
            string anName=Application.loadedLevelName;
            GameObject o = Util.OnePointColliderObject();
            if (o == null)
            {
                fLog("Click>>>No Object...");
                return;
            }
            string infos = "Click>>{"+anName+"},ObjName={"+o.name + "," + o.tag + "},";
            Text text = o.GetComponent<Text>();
            if (text != null)
            {
                infos += "text=" + text.text + ",";
            }
            else {
                infos += "no_text,";
            }
            Image img = o.GetComponent<Image>();
            if (img != null)
            {
                infos += "img={" + img.name + ",";
                Sprite sp = img.sprite;
                if (sp != null)
                {
                    infos += "sprite.name=" + sp.name + ",";
                }
                infos += "}";
            }
            else {
                infos += "no_img,";
            }
            fLog(infos);
            showComs(o.transform, "\t" + o.name);
        }
    }
    /// <summary>
    /// Each name is looked up separately, so a missing name is skipped and the rest are still
    /// hidden.
    /// </summary>
    public static void hideByAns(string aname, string [] names)
    {
        try
        {
            if (Application.loadedLevelName == aname)
            {
                for (int i = 0; i < names.Length;i++ ) {
                    GameObject t = GameObject.Find(names[i]);
                    if (t != null)
                    {
                        t.SetActive(false);
                    }
                }
            }
        }
        catch (System.Exception e)
        {
        }
    }

    /// <summary>
    /// It uses the same comma-list sprite matching as hideByAnImgSprite, but it disables only the
    /// Image component, so the object and its children stay active.
    /// </summary>
    public static void hideByAnImgTheSprite(string aname, string sprite_name)
    {
        try
        {
            if (aname == "" || Application.loadedLevelName == aname)
            {
                GameObject[] objects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
                for(int i=0;i<objects.Length;i++) 
                {
                    GameObject o = objects[i];
                    Image img = o.GetComponent<Image>();
                    if (img != null)
                    {
                        if (img.sprite != null && ("," + sprite_name).IndexOf("," + img.sprite.name + ",") >= 0)
                        {
                            img.enabled=false;
                        }
                    }
                    Text txt = o.GetComponent<Text>();
                    if (txt != null)
                    {
                        // IndexOf > 0 skips a match at position 0. ".99" is not logged, but "0.99"
                        // (index 1) is.
                        if (txt.text.IndexOf(".99") > 0 || txt.text.IndexOf("视频") > 0)
                        {
                            fLog(txt.text);
                        }
                    }
                }
            }
        }
        catch (System.Exception e) {
           
        }
    }
    /// <summary>
    /// Rewrites fixed labels in the subtree. "YES" and "NO!" each become a set label, and any text
    /// containing the given substring is replaced as a whole.
    /// </summary>
    public  static void setTextByCom(Transform transform)
    {
        try
        {
            Transform[] trans = transform.GetComponentsInChildren<Transform>();
            
            for (int i = 0; i < trans.Length; i++)
            {
                string name = trans[i].gameObject.name;
                Text tex = trans[i].GetComponent<Text>();
                if (tex != null)
                {
                    if (tex.text == "YES")
                    {
                        tex.text = "取消";
                    }
                    else if (tex.text == "NO!")
                    {
                        tex.text = "确定";
                    }
                    else if (tex.text.IndexOf("你是帅") >= 0) {
                        tex.text = "你确定退出吗?";
                    }
                }
            }
            
        }
        catch (System.Exception e)
        {
            fLog(e.ToString());
        }
    }
    /// <summary>
    /// Private. It forwards a message to the Java log method and ignores any failure. Nothing in
    /// this class calls it.
    /// </summary>
    static void dlog(string msg)
    {
        try
        {
            AndroidJavaClass bridge = new AndroidJavaClass("com.obterel.comms.MyGet");
            bridge.CallStatic("log", new object[] { msg });
        }
        catch (System.Exception e)
        {
        }
    }
    /// <summary>
    /// Its body is empty, so calls to d in setTxt and getName produce no output.
    /// </summary>
    public static void d(string msg) {
    }
    /// <summary>
    /// Replaces every Text in this subtree that equals ot exactly. Unlike setValByText, it stays
    /// within the given transform and never stops early.
    /// </summary>
    public static void setTxt(Transform transform, string ot,string nt)
    {
        try
        {
            Transform[] trans = transform.GetComponentsInChildren<Transform>();

            for (int i = 0; i < trans.Length; i++)
            {
                
                Text tex = trans[i].GetComponent<Text>();
                if (tex != null) {
                    d(">>" + tex.text);
                }
                if (tex != null && tex.text == ot)
                {
                    tex.text = nt;
                }
            }

        }
        catch (System.Exception e)
        {
            d("err:" + e.Message);
        }
    }
    public static void getName() {
        try {
            // GetMouseButton is true on every frame the button is held, so this logs the selected
            // object's name once per frame while held.
            if (Input.GetMouseButton(0))
            {
                if (EventSystem.current.currentSelectedGameObject != null)
                {
                    fLog("getName:>>>>" + EventSystem.current.currentSelectedGameObject.name);
                }
            }
        } catch (System.Exception i) {
            d("error:"+i.Message);
        }
    }
    /// <summary>
    /// Passes type as the only argument to the Java feed method. Failures are ignored without
    /// logging.
    /// </summary>
    public static void showys(int type)
    {
        try
        {
            AndroidJavaClass bridge = new AndroidJavaClass("com.obterel.comms.MyGet");
            bridge.CallStatic("callFeeds", new object[] { type });
        }
        catch (System.Exception e)
        {
        }
    }
}
