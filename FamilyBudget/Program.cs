using FamilyBudget.Data;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();
// La session garde l'utilisateur connecté (IdUtilisateur, UserName)
builder.Services.AddDistributedMemoryCache();
builder.Services.AddSession();

var app = builder.Build();

// Les contrôleurs créent leur contexte avec new : on leur donne la chaîne de connexion configurée
ApplicationDbContext.ChaineConnexion = app.Configuration.GetConnectionString("DefaultConnection");
using (var contexte = new ApplicationDbContext())
{
    contexte.Database.Migrate();
}

app.UseRouting();
app.UseSession();

app.MapControllerRoute(
    name: "default",
    pattern: "{controller=Acceuil}/{action=Acceuil}/{id?}");

app.Run();
