<%@ WebHandler Language="C#" CodeBehind="SaveFileHandle.ashx.cs" Class="SaveFileHandle" %>
