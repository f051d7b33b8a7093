<%@ WebService Language="C#" Class="ElvaRio.ServicioOferta" %>
