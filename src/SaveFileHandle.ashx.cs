/*
 * Saves a request's first uploaded file into the folder named by the "filepath" parameter under
 * the application root, keeping only the last segment of the client's file name. Any existing file
 * is moved to ".bak", then deleted after a good save or restored if saving throws.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.IO;

public class SaveFileHandle : IHttpHandler, IRequiresSessionState
{
    /// <summary>
    /// 截取项目文件名，没有则赋予默认名
    /// </summary>
    private string GetPostFileName(String fullName)
    {
        // Null or empty names get the default; both slash kinds split, so "C:\docs/a.doc" gives
        // "a.doc".
        if (fullName != null && fullName.Length >= 1)
        {
            fullName = fullName.Replace('/', '\\');
            String[] temp = fullName.Split('\\');
            return temp[temp.Length - 1];
        }
        else
        {
            return "defaultFileName.doc";
        }
    }
    /// <summary>
    /// 表示是否可以重用
    /// </summary>
    public bool IsReusable
    {
        get { return true; }
    }
    /// <summary>
    /// 上传文档
    /// </summary>
    public void ProcessRequest(HttpContext context)
    {
        string filepath = context.Request.Params["filepath"];
        if (context.Request.Files.Count >= 1)
        {
            string finalFilePath = context.Server.MapPath("~/" + filepath) + "\\" + GetPostFileName(context.Request.Files[0].FileName);
            // Answers 403 when the resolved path lies outside the application root or the
            // lowercased extension is in the listed set.
            if (!Path.GetFullPath(finalFilePath.Replace('\\', '/')).StartsWith(HttpRuntime.AppDomainAppPath) || Array.IndexOf(".aspx .ashx .asmx .asax .ascx .master .svc .config .dll .cs .vb".Split(' '), Path.GetExtension(finalFilePath).ToLower()) >= 0)
            {
                throw new HttpException(403, "Forbidden");
            }
            if (File.Exists(finalFilePath))
            {
                File.Move(finalFilePath, finalFilePath + ".bak");
            }
            try
            {
                context.Request.Files[0].SaveAs(finalFilePath);
                File.Delete(finalFilePath + ".bak");
            }
            catch (Exception e)
            {
                // With a backup present, the partial file is removed and the backup moved back
                // before rethrowing.
                if (File.Exists(finalFilePath + ".bak"))
                {
                    File.Delete(finalFilePath);
                    File.Move(finalFilePath + ".bak", finalFilePath);
                }
                throw e;
            }

        }
    }
}
